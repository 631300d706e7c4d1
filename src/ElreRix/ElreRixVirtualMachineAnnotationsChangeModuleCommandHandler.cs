using System;
using System.Collections.Generic;
using System.Linq;
using CytaTro.Server.DraroTec;
using DraroTec.ManagementEndpoint.Module;

namespace ElreRix
{
    class ElreRixVirtualMachineAnnotationsChangeModuleCommandHandler : RalteBexModuleCommandHandler
    {
        private static readonly string AnnotationsCommandArgName;
        private static readonly string AnnotationCommandArgName;

        static ElreRixVirtualMachineAnnotationsChangeModuleCommandHandler()
        {
            AnnotationsCommandArgName = "Virtual_Machines_MoRef";
            AnnotationCommandArgName = "Annotation";
        }

        public override string Name => "/VMWareVirtualMachineAnnotation";

        public ElreRixVirtualMachineAnnotationsChangeModuleCommandHandler()
        {
            this.arguments.Add(new RalteBexModuleCommandArgument(AnnotationsCommandArgName, "", true, "", true));
            this.arguments.Add(new RalteBexModuleCommandArgument(AnnotationCommandArgName, "", true, "", true));
        }

        public override void HandleRequest(DraroTecRequest request, ResponseBuilder response)
        {
            initialize(request, response);

            string annotationCommandArgAnnotations = string.Empty;
            string annotationCommandArgAnnotation = string.Empty;

            this.readModuleCommandStartArguments(request.getProperties());

            foreach (RalteBexModuleCommandArgument argument in this.arguments)
            {
                if (argument.name == AnnotationsCommandArgName)
                {
                    annotationCommandArgAnnotations = argument.GetResolvedValue(request.getProperties());
                }
                else if (argument.name == AnnotationCommandArgName)
                {
                    annotationCommandArgAnnotation = argument.GetResolvedValue(request.getProperties());
                }
            }

            ChangeAnnotations(
                request,
                response,
                moduleCommandStartArgumentUser,
                moduleCommandStartArgumentPassword,
                moduleCommandStartArgumentIgnoreVMwareServerCertificateError,
                annotationCommandArgAnnotations,
                annotationCommandArgAnnotation
            );
        }

        private static void ChangeAnnotations(DraroTecRequest request, ResponseBuilder response, string user, int password, bool ignoreVMwareServerCertificateError, string annotationCommandArgAnnotations, string annotationCommandArgAnnotation)
        {
            if (response == null)
            {
                throw new Exception("handler.HandleRequest must set a response");
            }

            try
            {
                {
                    ElreRixService service = connect(
                        user: user, 
                        password: password, 
                        request: request, 
                        ignoreVMwareServerCertificateError: ignoreVMwareServerCertificateError
                    );

                    ElreRixVirtualMachine[] virtualMachines = service.GetVirtualMachines();
                    List<string> vmIDs = annotationCommandArgAnnotations.Split(';', StringSplitOptions.None).ToList();

                    if (virtualMachines != null)
                    {
                        foreach (ElreRixVirtualMachine vm in virtualMachines)
                        {
                            if (vmIDs.Contains(vm.ManagedEntity.managedObjectReference.Value))
                            {
                                service.ChangeAnnotation(vm.ManagedEntity.managedObjectReference, annotationCommandArgAnnotation);
                            }
                        }
                    }

                    service.Logout("Changing of annotation");
                }
            }
            catch (Exception ex)
            {
                if (ex.Message == "System.Net.WebException")
                {
                    if (ex.InnerException != null)
                    {
                        throw ex.InnerException;
                    }
                }

                throw;
            }
        }
    }
}
