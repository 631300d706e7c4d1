/*
 * Defines an event-argument type that reports success or failure, and a request handler that
 * collects connection settings. The handler registers three named parameter descriptors in its
 * constructor. For each request it walks that list and copies the matching request values into its
 * server, port and DLL path fields, which hold their defaults until then.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CytaTro.Server.DraroTec;
using CytaTro.Server.DraroTec.Desktop;
using DraroTec.ManagementEndpoint.Modules;
using DraroTec.ManagementEndpoint.Module.VMware;

using Microsoft.Win32;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;


namespace DraroTec.ManagementEndpoint.Module.VMware
{
   /// <summary>
   /// Carries the outcome of an operation as a success flag and an exception, both stored exactly
   /// as given with no check that they agree.
   /// </summary>
   internal sealed class ProjectLineSite : System.EventArgs
    {
        internal bool succeeded;
        internal Exception error;

        public ProjectLineSite(bool succeeded, Exception error)
        {
            this.succeeded = succeeded;
            this.error = error;
        }
        public bool Succeeded
        {
            get { return succeeded; }
        }
        public Exception Error
        {
            get { return error; }
        }

    }

    internal class PluginInvokerLineSite : ToolboxStackProjectHelper
    {
        /// <summary>
        /// Connection settings filled in by HandleRequest; before that, server and dllPath are
        /// empty and port holds a table default.
        /// </summary>
        internal string server;
        internal int port;
        internal string dllPath;

        /// <summary>
        /// These names are used both to register the descriptors in the constructor and to
        /// recognize them in HandleRequest, which keeps the two places matched.
        /// </summary>
        private static readonly string serverParameterName = AddinTokenLineSite.DisposeTreeNode(6747);
        private static readonly string portParameterName = AddinTokenLineSite.DisposeTreeNode(6780);
        private static readonly string dllPathParameterName = AddinTokenLineSite.DisposeTreeNode(6803);

        public PluginInvokerLineSite()
        {
            server = string.Empty;
            port = ImageEventArgsLineSite.DisposeTreeNode(7004);
            dllPath = "";
            // Each descriptor gets its name, a table string, two flags made by comparing table
            // values with 0, and a second string; the DLL path descriptor passes "" in that second
            // string position.
            CommandInvokerLineSite.DisposeTreeNode(DriveCollectionLineSite.DisposeTreeNode(this), new ProjectSiteProjectHelper(serverParameterName, AddinTokenLineSite.DisposeTreeNode(6474), ImageEventArgsLineSite.DisposeTreeNode(7008) != 0, AddinTokenLineSite.DisposeTreeNode(6545), ImageEventArgsLineSite.DisposeTreeNode(7012) != 0));
            CommandInvokerLineSite.DisposeTreeNode(DriveCollectionLineSite.DisposeTreeNode(this), new ProjectSiteProjectHelper(portParameterName, AddinTokenLineSite.DisposeTreeNode(6556), ImageEventArgsLineSite.DisposeTreeNode(7016) != 0, AddinTokenLineSite.DisposeTreeNode(6631), ImageEventArgsLineSite.DisposeTreeNode(7020) != 0));
            CommandInvokerLineSite.DisposeTreeNode(DriveCollectionLineSite.DisposeTreeNode(this), new ProjectSiteProjectHelper(dllPathParameterName, AddinTokenLineSite.DisposeTreeNode(6638), ImageEventArgsLineSite.DisposeTreeNode(7024) != 0, "", ImageEventArgsLineSite.DisposeTreeNode(7028) != 0));
        }

        public override string Name
        {
            get
            {
                try
                {
                    return AddinTokenLineSite.DisposeTreeNode(6431);
                }
                catch (Exception e)
                {
                    MethodManagerLineSite.DisposeTreeNode(e, (object)this);
                    throw;
                }
            }
        }

        /// <summary>
        /// Descriptors whose names are not one of the three are skipped, and a field keeps its
        /// earlier value when no matching descriptor appears in the list.
        /// </summary>
        public override void HandleRequest(DraroTecRequest request, MenuItemLoader builder)
        {
            List<ProjectSiteProjectHelper>.Enumerator enumerator = default(List<ProjectSiteProjectHelper>.Enumerator);
            ProjectSiteProjectHelper parameter = null;
            try
            {
                // List<T>.Enumerator is a mutable struct, so it is passed by ref to the helpers. A
                // copy would advance a separate instance, and the loop would keep restarting from
                // the beginning.
                enumerator = ActionServiceLineSite.DisposeTreeNode(DriveCollectionLineSite.DisposeTreeNode(this));
                try
                {
                    while (FileEditorLineSite.DisposeTreeNode(ref enumerator))
                    {
                        parameter = ActivityTypeLineSite.DisposeTreeNode(ref enumerator);
                        if (PageEditorLineSite.DisposeTreeNode(FormResolverLineSite.DisposeTreeNode(parameter), serverParameterName))
                        {
                            server = parameter.DisposeTreeNode((Dictionary<string, string>)BitmapTokenLineSite.DisposeTreeNode(request));
                        }
                        else if (PageEditorLineSite.DisposeTreeNode(FormResolverLineSite.DisposeTreeNode(parameter), portParameterName))
                        {
                            // The port arrives as a string from the request's dictionary and is
                            // converted by ServerLayoutLineSite.
                            port = ServerLayoutLineSite.DisposeTreeNode(parameter.DisposeTreeNode((Dictionary<string, string>)BitmapTokenLineSite.DisposeTreeNode(request)));
                        }
                        else if (PageEditorLineSite.DisposeTreeNode(FormResolverLineSite.DisposeTreeNode(parameter), dllPathParameterName))
                        {
                            dllPath = parameter.DisposeTreeNode((Dictionary<string, string>)BitmapTokenLineSite.DisposeTreeNode(request));
                        }
                    }
                }
                finally
                {
                    // Disposed in finally so the enumerator is released even when reading a value
                    // or converting the port throws.
                    enumerator.Dispose();
                }
            }
            catch (Exception e)
            {
                // Logs the exception together with the handler, the request, the builder and the
                // loop state at the point of failure, then rethrows.
                MethodManagerLineSite.ChangeAspect(e, (object)this, (object)request, (object)builder, (object)enumerator, (object)parameter);
                throw;
            }
        }
    }
}
