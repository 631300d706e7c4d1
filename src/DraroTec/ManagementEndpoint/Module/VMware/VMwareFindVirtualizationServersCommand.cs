/*
 * A module command that holds three settings (host, port and filter) and registers one argument
 * definition for each in its constructor. HandleRequest walks the registered arguments and
 * compares a value taken from each one with the three static argument names. On a match, it stores
 * the value read from the request into the matching field. Arguments that match none of the names
 * are skipped, and a setting missing from the request keeps its constructor default.
 */
using CytaTro.Server.DraroTec;
using System;
using System.Collections.Generic;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal class VMwareFindVirtualizationServersCommand : RalteBexModuleCommandBase
    {
        internal string hostName;
        internal int port;
        internal string filter;

        /// <summary>
        /// The defaults are set before the registrations, so the fields hold values even if
        /// HandleRequest never runs. The filter argument is the only one given a literal empty
        /// string where the other two take a looked-up value.
        /// </summary>
        public VMwareFindVirtualizationServersCommand()
        {
            hostName = string.Empty;
            port = ConditionEditorTable.IncreaseReference(6988);
            filter = "";

            PluginTypeEditorTable.IncreaseReference(CommandManagerEditorTable.IncreaseReference(this), new RalteBexModuleCommandArgument(hostArgumentName, AssemblyProviderEditorTable.IncreaseReference(6523), ConditionEditorTable.IncreaseReference(6992) != 0, AssemblyProviderEditorTable.IncreaseReference(6594), ConditionEditorTable.IncreaseReference(6996) != 0));
            PluginTypeEditorTable.IncreaseReference(CommandManagerEditorTable.IncreaseReference(this), new RalteBexModuleCommandArgument(portArgumentName, AssemblyProviderEditorTable.IncreaseReference(6605), ConditionEditorTable.IncreaseReference(7000) != 0, AssemblyProviderEditorTable.IncreaseReference(6680), ConditionEditorTable.IncreaseReference(7004) != 0));
            PluginTypeEditorTable.IncreaseReference(CommandManagerEditorTable.IncreaseReference(this), new RalteBexModuleCommandArgument(filterArgumentName, AssemblyProviderEditorTable.IncreaseReference(6687), ConditionEditorTable.IncreaseReference(7008) != 0, "", ConditionEditorTable.IncreaseReference(7012) != 0));
        }

        /// <summary>
        /// These static readonly names are set when the type is first used, before any instance
        /// constructor runs, so the constructor can already pass them into the argument
        /// definitions.
        /// </summary>
        private static readonly string hostArgumentName = AssemblyProviderEditorTable.IncreaseReference(6796);
        private static readonly string portArgumentName = AssemblyProviderEditorTable.IncreaseReference(6829);
        private static readonly string filterArgumentName = AssemblyProviderEditorTable.IncreaseReference(6852);

        /// <summary>
        /// Any exception from the name lookup is passed with this instance to a handler and then
        /// rethrown with a bare throw, which keeps the original stack trace.
        /// </summary>
        public override string Name { get { try { return AssemblyProviderEditorTable.IncreaseReference(6480); } catch (Exception ex) { DatabaseCollectionEditorTable.IncreaseReference(ex, this); throw; } } }

        /// <summary>
        /// The builder is handed only to the error handler in the catch, so on success this method
        /// only updates the three fields from the request.
        /// </summary>
        public override void HandleRequest(DraroTecRequest request, ResponseBuilder builder)
        {
            // The enumerator and current argument are declared outside the try, so the catch can
            // pass their last state to the error handler.
            List<RalteBexModuleCommandArgument>.Enumerator variable = default(List<RalteBexModuleCommandArgument>.Enumerator);
            RalteBexModuleCommandArgument arg = default(RalteBexModuleCommandArgument);

            try
            {
                variable = BitmapCollectionEditorTable.IncreaseReference(CommandManagerEditorTable.IncreaseReference(this));
                // The inner finally disposes the enumerator even when reading a value throws, and
                // the outer catch then reports the exception and rethrows it.
                try
                {
                    while (QueueProviderEditorTable.IncreaseReference(ref variable))
                    {
                        arg = ProcessCollectionEditorTable.IncreaseReference(ref variable);

                        // The names are tested in this order for each argument, so a later
                        // argument with the same name overwrites the value an earlier one stored.
                        if (ClientFactoryEditorTable.IncreaseReference(EditorConverterEditorTable.IncreaseReference(arg), hostArgumentName))
                        {
                            hostName = MenuItemInfoEditorTable.IncreaseReference(arg, DockingPaneSetEditorTable.IncreaseReference(request));
                        }
                        else if (ClientFactoryEditorTable.IncreaseReference(EditorConverterEditorTable.IncreaseReference(arg), portArgumentName))
                        {
                            // The port value goes through one more call to produce an int. If that
                            // call throws, port keeps its earlier value, but a host name already
                            // read from this request stays changed.
                            port = OptionsTypeEditorTable.IncreaseReference(MenuItemInfoEditorTable.IncreaseReference(arg, DockingPaneSetEditorTable.IncreaseReference(request)));
                        }
                        else if (ClientFactoryEditorTable.IncreaseReference(EditorConverterEditorTable.IncreaseReference(arg), filterArgumentName))
                        {
                            filter = MenuItemInfoEditorTable.IncreaseReference(arg, DockingPaneSetEditorTable.IncreaseReference(request));
                        }
                    }
                }
                finally { variable.Dispose(); }
            }
            catch (Exception ex) { DatabaseCollectionEditorTable.FormatDirectory(ex, this, request, builder, variable, arg); throw; }
        }
    }
}
