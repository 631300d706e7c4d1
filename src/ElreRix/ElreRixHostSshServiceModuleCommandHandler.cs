using System;
using System.Linq;
using CytaTro.Server.DraroTec;
using DraroTec.ManagementEndpoint.Module;

namespace ElreRix
{
    class ElreRixHostSshServiceModuleCommandHandler : RalteBexModuleCommandHandler
    {
        private const string HostMoRefCommandArgName = "Host_MoRef";
        private const string ActionCommandArgName = "Action";

        public override string Name => "/VMWareHostSshService";

        public ElreRixHostSshServiceModuleCommandHandler()
        {
            this.arguments.Add(new RalteBexModuleCommandArgument(HostMoRefCommandArgName, "", true, "", true));
            this.arguments.Add(new RalteBexModuleCommandArgument(ActionCommandArgName, "", true, "", true));
        }

        public override void HandleRequest(DraroTecRequest request, ResponseBuilder response)
        {
            initialize(request, response);

            this.readModuleCommandStartArguments(request.getProperties());

            string hostId = this.arguments
                .First(arg => arg.name == ElreRixHostModuleCommandHandler.HOST_MOREF_COMMAND_ARG_NAME)
                .GetResolvedValue(request.getProperties());
            string actionString = this.arguments
                .First(arg => arg.name == "Action")
                .GetResolvedValue(request.getProperties());

            if (actionString != "start" && actionString != "stop")
            {
                throw new ArgumentException("The ssh action is not supported", "Action");
            }

            // connect to the vCenter/ESX
            ElreRixService service = connect(
                user: moduleCommandStartArgumentUser,
                password: moduleCommandStartArgumentPassword,
                request: request,
                ignoreVMwareServerCertificateError: moduleCommandStartArgumentIgnoreVMwareServerCertificateError
            );

            try
            {
                // find the host
                var host = service.GetHostSystems().FirstOrDefault(item => string.Equals(item.ManagedEntity.managedObjectReference.Value, hostId, StringComparison.OrdinalIgnoreCase));
                if (host == null)
                {
                    throw new Exception("The host could not be found");
                }

                var stateByHostPath = service.GetHostSshStates(new[] { host });
                if (!stateByHostPath.TryGetValue(hostId, out var currentState) || !currentState.HasValue)
                {
                    throw new Exception("The host's SSH service state could not be determined");
                }

                if (currentState.Value != (actionString == "start"))
                {
                    service.ChangeHostSshService(host, actionString == "start");
                }

                response.setErrorCode(0);
            }
            finally
            {
                service.Logout("Leaving");
            }
        }
    }
}
