using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;

using RoyalCommon.Server.DraroTec;
using RoyalCommon.Server.DraroTec.Desktop;
using DraroTec.ManagementEndpoint.Modules;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal sealed class VMWareServerActivatorScope : PluginInvokerLineSite
    {
        private static readonly string HostListParameter = "requestType";
        private static readonly string CommandParameter = "content";

        public VMWareServerActivatorScope()
        {
            // The two declared parameters are registered on construction, so HandleRequest can
            // find them by name.
            DriveCollectionLineSite.DisposeTreeNode(this).Add(new ProjectSiteProjectHelper(HostListParameter, "RestartVMWareServer", true, "", true));
            DriveCollectionLineSite.DisposeTreeNode(this).Add(new ProjectSiteProjectHelper(CommandParameter, "ReUnLockLicense", true, "", true));
        }

        public override string Name
        {
            get { return "VMWareServerActivator"; }
        }

        public override void HandleRequest(DraroTecRequest request, MenuItemLoader builder)
        {
            BuilderHelperLineSite.DisposeTreeNode(this, request, builder);
            string hostList = "";
            string command = "";
            // The request's parameter map is passed to the base first, before the declared
            // parameters below are read from it.
            base.DisposeTreeNode((Dictionary<string, string>)BitmapTokenLineSite.DisposeTreeNode(request));
            foreach (ProjectSiteProjectHelper parameter in DriveCollectionLineSite.DisposeTreeNode(this))
            {
                // A parameter that matches neither name is ignored, and a missing one leaves its
                // value empty.
                if (FormResolverLineSite.DisposeTreeNode(parameter) == HostListParameter)
                {
                    hostList = parameter.DisposeTreeNode((Dictionary<string, string>)BitmapTokenLineSite.DisposeTreeNode(request));
                }
                else if (FormResolverLineSite.DisposeTreeNode(parameter) == CommandParameter)
                {
                    command = parameter.DisposeTreeNode((Dictionary<string, string>)BitmapTokenLineSite.DisposeTreeNode(request));
                }
            }
            ExecuteCommand(request, builder, nextNames, x, hostList, command);
        }

        private void ExecuteCommand(DraroTecRequest request, MenuItemLoader builder, string server, int port, string hostList, string command)
        {
            Assembly assembly;
            object client = null;
            object session;
            try
            {
                PcitureSerializerLineSite.DisposeTreeNode(server, port, handlerHandle, request, out client, out session, out assembly);
                NameValueCollection settings = PartitionTableLineSite.DisposeTreeNode();
                object[] loginArguments = new object[] { PathTableLineSite.DisposeTreeNode(assembly, "Lib.Utils.Infrastructure.DependencyResolver"), settings };
                // Names are separated by '\n', and the '\r' of a list sent with "\r\n" is dropped;
                // an empty list yields one empty name.
                List<string> hostNames = hostList.Split(new char[] { '\n' }).Select(name => name.TrimEnd('\r')).ToList<string>();
                // Login is called by reflection because the client type is only known at run time;
                // its result is walked with dynamic binding, so each member below resolves per
                // host at run time.
                dynamic hosts = client.GetType().InvokeMember("Login", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, client, loginArguments);
                foreach (dynamic item in hosts)
                {
                    // The match is exact and case-sensitive. Hosts not named in the list are
                    // skipped untouched, and if none match, the result code stays as it was.
                    if (!hostNames.Contains(item.Summary.Name))
                    {
                        continue;
                    }

                    // Every host gets the same command. An unknown command throws on the first
                    // matching host, before any host is acted on.
                    if (command == "VMwareServiceRestart")
                    {
                        // Only this action takes an argument, the host's configuration key.
                        item.VMwareServiceRestart(item.Configuration.Key);
                        // The result code is set once per matching host, so with several hosts it
                        // ends as the code of the one command, from 2 to 8.
                        builder.DisposeTreeNode = 2;
                    }
                    else if (command == "VMwareRedhatServiceRestart")
                    {
                        item.VMwareRedhatServiceRestart();
                        builder.DisposeTreeNode = 3;
                    }
                    else if (command == "VMwareRedhatClientServiceRestart")
                    {
                        item.VMwareRedhatClientServiceRestart();
                        builder.DisposeTreeNode = 4;
                    }
                    else if (command == "VMwareRedhatClientServiceUnlock")
                    {
                        item.VMwareRedhatClientServiceUnlock();
                        builder.DisposeTreeNode = 5;
                    }
                    else if (command == "VMwareRedhatLMHostUnlock")
                    {
                        item.VMwareRedhatLMHostUnlock();
                        builder.DisposeTreeNode = 6;
                    }
                    else if (command == "VMwareRedhatVMRestart")
                    {
                        item.VMwareRedhatVMRestart();
                        builder.DisposeTreeNode = 7;
                    }
                    else if (command == "VMwareRedhatVMCPURestart")
                    {
                        item.VMwareRedhatVMCPURestart();
                        builder.DisposeTreeNode = 8;
                    }
                    else
                    {
                        throw new Exception(string.Format("The Unknown Command {0}, Please Using Supported Command {1}", command, "VMwareServiceRestart, VMwareRedhatServiceRestart, VMwareRedhatClientServiceRestart, VMwareRedhatClientServiceUnlock, VMwareRedhatLMHostUnlock, VMwareRedhatVMRestart or VMwareRedhatVMCPURestart"));
                    }
                }
            }
            catch (Exception exception)
            {
                // For a "Disconnect" failure the inner exception, when present, is thrown in place
                // of the wrapper.
                if (ProjectInvokerLineSite.DisposeTreeNode(exception) == "Disconnect")
                {
                    if (exception.InnerException != null)
                    {
                        throw exception.InnerException;
                    }
                    throw;
                }
                throw;
            }
            finally
            {
                // The client is closed whether the loop finished or threw.
                if (client != null)
                {
                    PcitureSerializerLineSite.DisposeTreeNode(client, "Close");
                }
            }
        }
    }
}
