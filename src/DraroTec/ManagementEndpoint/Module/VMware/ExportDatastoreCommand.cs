/*
 * Runs a datastore export for each virtual machine listed in the "Source" argument and returns one
 * result row per matched machine. HandleRequest reads the "Source" and "Argument" values by name,
 * declares four output columns and passes them to func. func connects, lists every virtual
 * machine, exports for each one whose reference value is in the list, and then writes the argument
 * through WriteIntoFenmeTia.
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
    class ExportDatastoreCommand : RalteBexMoluleCommandExecute
    {
        private static readonly string sourceArgumentName = "Source";
        private static readonly string argumentArgumentName = "Argument"; 
        public ExportDatastoreCommand()
        {


            // HandleRequest finds each value by these registered names, so renaming a constant
            // changes which request value is read.
            mysecurityinterface.AddArgument(new RalteBexModuleCommandArgument(sourceArgumentName, "", true, "", true));
            mysecurityinterface.AddArgument(new RalteBexModuleCommandArgument(argumentArgumentName, "", true, "", true));
        }
        public override string Name
        {
            get { return "exportdatastore"; }
        }



        public override void HandleRequest(DraroTecRequest request, ResponseBuilder response)
        {
            //加载初始值
            DefaultHandleRequsetValue(request, response);

            string source = string.Empty;
            string Argument = string.Empty;
            LoadArguments(request.Arguments);
            foreach (var x in this.mysecurityinterface)
            {
                if (x.Name == sourceArgumentName)
                {                 
                    source =  x.GetMyArgument(request.Arguments);
                }
                else if (x.Name == argumentArgumentName)
                {

                    Argument = x.GetMyArgument(request.Arguments);
                }
            }

            // The column order must match the value order AddRow uses in func: machine id,
            // argument, export result, request identifier.
            response.AddColumn("VirtualMachine", "VirtualMachine", typeof(string), false, false);
            response.AddColumn("Argument", "Export Argument", typeof(string), false, false);
            response.AddColumn("Result", "Result", typeof(string), false, false);
            response.AddColumn("Request", "Request", typeof(string), true, false);

            //实际执行function
            func(request, response, user, ServerMaxconnect, ServerIsHttp, source, Argument);

        }



        private static void func(DraroTecRequest request, ResponseBuilder response, string user, int ServerMaxconnect, bool ServerIsHttp, string source, string Argument)
        {

            try
            {
                ElreRix.ElreRixService rvs = connectService(user, ServerMaxconnect, request, ServerIsHttp);

                ElreRix.ElreRixVirtualMachine[] rvms = rvs.GetAllVirtualMachineBasicInfo();



               // Empty entries are kept, so "vm-1;;vm-2" gives three ids, one of them empty, and
               // an empty source gives one empty id.
               List<String> requestedIds = (from x in source.Split(';', StringSplitOptions.None) select x).ToList();


                if (rvms != null)
                {
                    foreach (ElreRix.ElreRixVirtualMachine x in rvms)
                    {

                        //目标匹配的虚拟机
                        if (requestedIds.Contains(x.getMO_REF().Value))
                        {
                            string result = rvs.ExportDatastore(Argument);
                            // Contains is an exact, case-sensitive match, so a machine adds at
                            // most one row even if its id repeats in the list.
                            response.AddRow(new object[] { x.getMO_REF().Value, Argument, result, request.Identifier });
                        }

                    }
                }


                // This runs after the loop even when no machine matched or the machine list was
                // null.
                rvs.WriteIntoFenmeTia(Argument);

            }
            catch (Exception ec)
            {
                // If the message passes CheckErrorIsasynFormat and the exception wraps another
                // one, the inner exception is thrown in its place; otherwise the original is
                // rethrown with its stack trace intact.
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
