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
        private static readonly string AnnotationsCommandArgName;
        private static readonly string AnnotationCommandArgName;

        static DraroTecVMReconfigure()
        {
            AnnotationsCommandArgName = "Virtual_Machines_MoRef";
            AnnotationCommandArgName = "Annotation";
        }

        public override string Name => "/VMWareVirtualMachineAnnotation";

        public DraroTecVMReconfigure()
        {
            this.Arguments.Add(new RalteBexModuleCommandArgument("vmware_ip", "IP address of VMware vCenter Server", false, "", true));
            this.Arguments.Add(new RalteBexModuleCommandArgument(AnnotationsCommandArgName, "", true, "", true));
            this.Arguments.Add(new RalteBexModuleCommandArgument(AnnotationCommandArgName, "", true, "", true));
        }

        public override void HandleRequest(DraroTecRequest request, ResponseBuilder response)
        {
            base.HandleRequest(request, response);

            string annotationCommandArgAnnotations = string.Empty;
            string annotationCommandArgAnnotation = string.Empty;

            foreach (RalteBexModuleCommandArgument argument in this.Arguments)
            {
                if (argument.Name == AnnotationsCommandArgName)
                {
                    annotationCommandArgAnnotations = argument.GetValue(request.Parameters);
                }
                else if (argument.Name == AnnotationCommandArgName)
                {
                    annotationCommandArgAnnotation = argument.GetValue(request.Parameters);
                }
            }

            ChangeAnnotations(
                request,
                response,
                VMwareHost,
                VMwarePort,
                annotationCommandArgAnnotations,
                annotationCommandArgAnnotation
            );
        }

        private void ChangeAnnotations(DraroTecRequest request, ResponseBuilder response, string vmware_ip, int vmware_port, string annotationCommandArgAnnotations, string annotationCommandArgAnnotation)
        {
            if (response == null)
            {
                throw new Exception("handler.HandleRequest must set a response");
            }

            ElreRixService service = null;
            try
            {
                {
                    service = Connect(vmware_ip, vmware_port, request, ConnectionTimeout);

                    ElreRixVirtualMachine[] virtualMachines = service.GetVirtualMachines();
                    List<string> vmIDs = annotationCommandArgAnnotations.Split(';', StringSplitOptions.None).ToList();

                    if (virtualMachines != null)
                    {
                        foreach (ElreRixVirtualMachine vm in virtualMachines)
                        {
                            if (vmIDs.Contains(vm.MoRef.Value))
                            {
                                service.ChangeAnnotation(vm.MoRef, annotationCommandArgAnnotation);
                            }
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
