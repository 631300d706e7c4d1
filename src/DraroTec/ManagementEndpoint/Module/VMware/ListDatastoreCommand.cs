/*
 * Reloads disk information for each virtual machine listed in the semicolon-separated "Path"
 * argument, passing the "Argument" value along. HandleRequest reads both values by name and calls
 * func, which adds no columns or rows. func connects, lists the machines, calls
 * ReloadVirtualMachineDiskInfo for each match, and finally writes "completed" through
 * WriteIntoFenmeTia.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CytaTro.ProvisioningAPI;
using CytaTro.Server.DraroTec;
using DallaRex;
using DraroTec.ManagementEndpoint.Module;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    class ListDatastoreCommand:RalteBexMoluleCommandExecute
    {

        /// <summary>
        /// In this command the "Path" argument holds the list of machine reference values, not a
        /// file path.
        /// </summary>
        private static readonly string pathArgumentName = "Path";
        private static readonly string argumentArgumentName = "Argument";
        public ListDatastoreCommand()
        {


            mysecurityinterface.AddArgument(new RalteBexModuleCommandArgument(pathArgumentName, "", true, "", true));
            mysecurityinterface.AddArgument(new RalteBexModuleCommandArgument(argumentArgumentName, "", true, "", true));
        }
        public override string Name
        {
            get { return "listdatastore"; }
        }



        public override void HandleRequest(DraroTecRequest request, ResponseBuilder response)
        {
            //加载初始值
            DefaultHandleRequsetValue(request, response);

            string path = string.Empty;
            string Arg = string.Empty;
            LoadArguments(request.Arguments);
            foreach (var x in this.mysecurityinterface)
            {
                if (x.Name == pathArgumentName)
                {                 
                    path =  x.GetMyArgument(request.Arguments);
                }
                else if (x.Name == argumentArgumentName)
                {

                    Arg = x.GetMyArgument(request.Arguments);
                }
            }

            //实际执行function
            func(request, response, user, ServerMaxconnect, ServerIsHttp, path, Arg);

        }



        private static void func(DraroTecRequest request, ResponseBuilder response, string user, int ServerMaxconnect, bool ServerIsHttp, string path, string Arg1)
        {


            // This check sits outside the try block, so its exception never goes through the
            // unwrapping below.
            if (response == null)
            {
                throw (new Exception(string.Format("response is null")));
            }

            try
            {
                ElreRix.ElreRixService rvs = connectService(user, ServerMaxconnect, request, ServerIsHttp);

                ElreRix.ElreRixVirtualMachine[] rvms = rvs.GetAllVirtualMachineBasicInfo();



                // Empty entries are kept, so "vm-1;;vm-2" yields three ids, one of them empty;
                // matching against them is exact and case-sensitive.
                List<String> requestedIds = (from x in path.Split(';', StringSplitOptions.None) select x).ToList();


                if (rvms != null)
                {
                    foreach (ElreRix.ElreRixVirtualMachine x in rvms)
                    {

                        //目标匹配的虚拟机
                        if (requestedIds.Contains(x.getMO_REF().Value))
                        {

                            // Nothing is written to the response for each machine, so the caller
                            // sees only an exception or normal completion.
                            rvs.ReloadVirtualMachineDiskInfo(x.getMO_REF(), Arg1);

                        }

                    }
                }


                // This runs even when the machine list is null or nothing matched.
                rvs.WriteIntoFenmeTia("completed");

            }
            catch (Exception ec)
            {
                // A matching message that wraps another exception throws the inner exception
                // instead; any other exception is rethrown unchanged.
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
