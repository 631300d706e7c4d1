using System;
using System.Collections.Generic;
using System.Linq;
using RoyalCommon.Server.DraroTec;
using DraroTec.ManagementEndpoint.Module.VMware;
using ElreRix;

namespace DraroTec.ManagementEndpoint.Module
{
    class DraroTecVMReconfigure : DraroTecCloudHostType
    {
        private static readonly string VirtualMachinesCommandArgName;
        private static readonly string AnnotationCommandArgName;

        static DraroTecVMReconfigure()
        {
            VirtualMachinesCommandArgName = "Virtual_Machines_MoRef";
            AnnotationCommandArgName = "Annotation";
        }

        public override string Name => "/VMWareVirtualMachineAnnotation";

        public DraroTecVMReconfigure()
        {
            this.Arguments.Add(new RalteBexModuleCommandArgument("vmware_ip", "IP address of VMware vCenter Server", false, "", true));
            this.Arguments.Add(new RalteBexModuleCommandArgument(VirtualMachinesCommandArgName, "", true, "", true));
            this.Arguments.Add(new RalteBexModuleCommandArgument(AnnotationCommandArgName, "", true, "", true));
        }

        public override void HandleRequest(DraroTecRequest request, ResponseBuilder response)
        {
            base.HandleRequest(request, response);

            string virtualMachineMoRefs = string.Empty;
            string annotation = string.Empty;

            foreach (RalteBexModuleCommandArgument argument in this.Arguments)
            {
                if (argument.Name == VirtualMachinesCommandArgName)
                {
                    virtualMachineMoRefs = argument.GetValue(request.Parameters);
                }
                else if (argument.Name == AnnotationCommandArgName)
                {
                    annotation = argument.GetValue(request.Parameters);
                }
            }

            ChangeAnnotations(
                request,
                response,
                VMwareHost,
                VMwarePort,
                virtualMachineMoRefs,
                annotation
            );
        }

        private void ChangeAnnotations(DraroTecRequest request, ResponseBuilder response, string vmware_ip, int vmware_port, string virtualMachineMoRefs, string annotation)
        {
            if (response == null)
            {
                throw new Exception("handler.HandleRequest must set a response");
            }

            ElreRixService service = null;
            try
            {
                service = Connect(vmware_ip, vmware_port, request, ConnectionTimeout);

                ElreRixVirtualMachine[] virtualMachines = service.GetVirtualMachines();
                List<string> vmIDs = virtualMachineMoRefs.Split(';', StringSplitOptions.None).ToList();

                if (virtualMachines != null)
                {
                    foreach (ElreRixVirtualMachine vm in virtualMachines)
                    {
                        if (vmIDs.Contains(vm.MoRef.Value))
                        {
                            service.ChangeAnnotation(vm.MoRef, annotation);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex is System.Net.WebException)
                {
                    if (ex.InnerException != null)
                    {
                        throw ex.InnerException;
                    }
                }

                throw;
            }
            finally
            {
                service?.Logout();
            }
        }
    }
}
