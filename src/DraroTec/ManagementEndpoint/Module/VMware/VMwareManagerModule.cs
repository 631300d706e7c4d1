/*
 * Handles the "VMwareManager" request. It reads a comma-separated list of VM names and an output
 * handle from the request arguments. It then drives a vCenter client library entirely through
 * reflection and dynamic calls to prepare clone generators for the matching machines.
 * ConnectToServer supplies the client, the session and the library assembly that the reflected
 * type names come from. The client is closed in every case, after the loop and the
 * ConfigureServicePointManager call or after a failure.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using CytaTro.Server.DraroTec;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal sealed class VMwareManagerModule : VMwareModuleBase
    {
        private static readonly string createVmCommand = "VMware.Create";
        private static readonly string createMassVmsCommand = "VMFx.MassVirtualMachineCloneGenerator.Create";

        public VMwareManagerModule()
        {
            // The positional arguments differ only in the third value, which is true for the
            // single-VM command and false for the mass-create command.
            this.Commands.Add(new RalteBexModuleCommandArgument(createVmCommand, Messages.DraroTec_ManagementEndpoint_CreateVM, true, "", false));
            this.Commands.Add(new RalteBexModuleCommandArgument(createMassVmsCommand, Messages.IxneVio_ManagementEndpoint_CreateMassVMs, false, "", false));
        }

        public override string Name
        {
            get
            {
                return "VMwareManager";
            }
        }

        public override void HandleRequest(DraroTecRequest request, ResponseBuilder builder)
        {
            base.HandleRequest(request, builder);

            // Both values stay empty when the request lacks the matching argument, and they are
            // passed on as empty strings rather than null.
            var filter = "";
            string outputHandle = "";
            this.Arguments = request.Arguments;

            foreach (var command in Commands)
            {
                if (command.Command == createVmCommand)
                {
                    filter = command.GetArgumentValue(request.Arguments);
                }
                else if (command.Command == createMassVmsCommand)
                {
                    outputHandle = command.GetArgumentValue(request.Arguments);
                }
            }

            CreateVirtualMachines(request, builder, this.ServerAddress, this.ServerPort, filter, outputHandle);
        }

        private void CreateVirtualMachines(DraroTecRequest request, ResponseBuilder builder, string serverAddress, int serverPort, string filter, string outputHandle)
        {
            if (builder == null)
            {
                throw new ArgumentException(Messages.DraroTec_ManagementEndpoint_NoOutput);
            }

            object client = null;
            try
            {
                Assembly library;
                object session;
                ConnectToServer(serverAddress, serverPort, this.Credential, request, out client, out session, out library);

                var parameters = new NameValueCollection();
                var requestParams = new object[] { library.GetType("VMVCenterLibraryCoreCS.VirtualMachineCloneParams"), parameters };
                // The names are not trimmed, so "a, b" gives "a" and " b". An empty filter gives a
                // single empty entry, so only a VM whose name is empty can match.
                var filters = filter.Split(new[] { ',' }).ToList();

                // The argument array holds the reflected clone-params type and an empty
                // NameValueCollection. The result is dynamic, so enumerating it and reading
                // vm.Name.Name are bound at run time.
                dynamic virtualMachines = client.GetType().InvokeMember("CreateFromFilters", BindingFlags.InvokeMethod, null, client, requestParams);

                foreach (var vm in virtualMachines)
                {
                    if (!filters.Contains(vm.Name.Name))
                    {
                        continue;
                    }

                    // A new generator is created and run with the output handle for each matching
                    // VM. It is then passed to that VM's Prepare call.
                    var generator = Activator.CreateInstance(library.GetType("VMVCenterLibraryCoreCS.VirtualMachineCloneGenerator"));
                    var generatorArgs = new object[] { outputHandle };
                    generator.GetType().InvokeMember("Create", BindingFlags.InvokeMethod, null, generator, generatorArgs);
                    vm.GetType().InvokeMember("Prepare", BindingFlags.InvokeMethod, null, vm, new object[] { generator });
                }

                // This runs only when every VM has been processed without an exception.
                InvokeClientMethod(client, "ConfigureServicePointManager");
            }
            catch (Exception ex)
            {
                // Only this specific message makes the handler rethrow the inner exception in its
                // place. Throwing that existing object replaces its stack trace. Every other case
                // uses a bare throw, which keeps the original trace.
                if (ex.Message == Messages.DraroTec_ManagementEndpoint_ExceptionInThe_Create_VM)
                {
                    if (ex.InnerException != null)
                    {
                        throw ex.InnerException;
                    }

                    throw;
                }

                throw;
            }
            finally
            {
                // The client opened by ConnectToServer is closed on success and on failure alike.
                if (client != null)
                {
                    InvokeClientMethod(client, "Close");
                }
            }
        }
    }
}
