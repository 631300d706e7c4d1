/*
 * Applies one network operation, chosen by the "Argument" value, to each virtual machine listed in
 * the "Source" argument. HandleRequest reads both values by name and passes them to func without
 * declaring any columns, so no rows are returned. func connects, lists every virtual machine, and
 * for each machine whose reference value is in the semicolon-separated list, runs the operation
 * that matches the argument and sets exit code 0. After the loop it writes "completed" through
 * WriteIntoFenmeTia. An exception thrown for one machine stops the loop, so machines already
 * handled keep their changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CytaTro.ProvisioningAPI;
using CytaTro.Server.DraroTec;
using DallaRex;
using DraroTec.ManagementEndpoint.Module;
using VimApi;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    class GeneralNetworkCommand : RalteBexMoluleCommandExecute
    {

        private static readonly string sourceArgumentName = "Source";
        private static readonly string argumentArgumentName = "Argument";

        /// <summary>
        /// These seven strings are the only accepted operation names, and func compares them with
        /// ==, which is ordinal and case-sensitive: "NetworkAdd" is rejected.
        /// </summary>
        private static readonly string NETWORKTOVM = "networktovm";
        private static readonly string VMTONETWORK = "vmtonetwork";
        private static readonly string NETWORKADD = "networkadd";
        private static readonly string NETWORKDEL = "networkdel";
        private static readonly string NETWORKADDINETINTERFACE = "networkaddinetinterface";
        private static readonly string NETWORKDELINETINTERFACE = "networkdelinetinterface";
        private static readonly string NETWORKRENAMEINETINTERFACE = "networkrenameinetinterface";



        public GeneralNetworkCommand()
        {
            mysecurityinterface.AddArgument(new RalteBexModuleCommandArgument(sourceArgumentName, "", true, "", true));
            mysecurityinterface.AddArgument(new RalteBexModuleCommandArgument(argumentArgumentName, "", true, "", true));
        }
        public override string Name
        {
            get { return "generalnetwork"; }
        }



        public override void HandleRequest(DraroTecRequest request, ResponseBuilder response)
        {
            //加载初始值
            DefaultHandleRequsetValue(request, response);
            string machine_name = string.Empty;
            string Argument = string.Empty;
            LoadArguments(request.Arguments);

            foreach (var x in this.mysecurityinterface)
            {
                if (x.Name == sourceArgumentName)
                {
                    // Despite its name, machine_name holds the whole semicolon-separated list of
                    // machine reference values, not a single display name.
                    machine_name = x.GetMyArgument(request.Arguments);
                }
                else if (x.Name == argumentArgumentName)
                {
                    Argument = x.GetMyArgument(request.Arguments);
                }
            }



            //实际执行function
            func(request, response, user, ServerMaxconnect, ServerIsHttp, machine_name, Argument);

        }


        private static void func(DraroTecRequest request, ResponseBuilder response, string user, int ServerMaxconnect, bool ServerIsHttp, string machine_name, string Argument)
        {

            try
            {
                ElreRix.ElreRixService rvs = connectService(user, ServerMaxconnect, request, ServerIsHttp);

                ElreRix.ElreRixVirtualMachine[] rvms = rvs.GetAllVirtualMachineBasicInfo();

                // Empty entries are kept, so "vm-1;;vm-2" gives three ids, and an empty source
                // gives one empty id, which only an empty reference value would match.
                List<String> requestedIds = (from x in machine_name.Split(';', StringSplitOptions.None) select x).ToList();


                if (rvms != null)
                {
                    foreach (ElreRix.ElreRixVirtualMachine x in rvms)
                    {

                        //目标匹配的虚拟机
                        if (requestedIds.Contains(x.getMO_REF().Value))
                        {
                            // The same reference object is passed to whichever operation is
                            // selected below.
                            ManagedObjectReference mor = x.getMO_REF();

                            if (Argument == NETWORKTOVM)
                            {
                                // Only this operation gets a second input: the machine's current
                                // network, turned into a string.
                                rvs.NetworkToVirtualMachine(mor, x.getNetwork().ToString());
                                // Each matched machine sets exit code 0 again, so the code
                                // reflects the last machine that was handled.
                                response.SetExitCode(0);
                            }
                            else if (Argument == VMTONETWORK)
                            {
                                rvs.VirtualMachineToNetwork(mor);
                                response.SetExitCode(0);
                            }
                            else if (Argument == NETWORKADD)
                            {
                                rvs.AddNetwork(mor);
                                response.SetExitCode(0);
                            }
                            else if (Argument == NETWORKDEL)
                            {
                                rvs.DeleteNetwork(mor);
                                response.SetExitCode(0);
                            }
                            else if (Argument == NETWORKADDINETINTERFACE)
                            {
                                rvs.AddNetworkInterface(mor);
                                response.SetExitCode(0);
                            }
                            else if (Argument == NETWORKDELINETINTERFACE)
                            {
                                rvs.DeleteNetworkInterface(mor);
                                response.SetExitCode(0);
                            }
                            else if (Argument == NETWORKRENAMEINETINTERFACE)
                            {
                                rvs.RenameNetworkInterface(mor);
                                response.SetExitCode(0);
                            }
                            else
                            {
                                // This is reached only when a machine matches, so an unknown
                                // argument with no matching machine raises no error and still
                                // writes "completed".
                                throw (new ArgumentException("Unsupported argument: " + Argument + "."));
                            }
                        }

                    }
                }


                // This runs even when the machine list is null or nothing matched.
                rvs.WriteIntoFenmeTia("completed");

            }
            catch (Exception ec)
            {
                // A matching message that wraps another exception throws the inner exception in
                // its place. The ArgumentException above has no inner exception, so it always
                // propagates unchanged.
                if (syncUtilityString.CheckErrorIsasynFormat(ec.Message) == true)
                {

                    if (ec.InnerException != null)
                    {
                        throw (ec.InnerException);
                    }
                    else
                    {
                        throw;
                    }
                }
                else
                {
                    throw;
                }
            }

        }

    }
}
