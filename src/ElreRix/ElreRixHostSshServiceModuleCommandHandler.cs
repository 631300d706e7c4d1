/*
 * Starts or stops the SSH service on one host in response to a module command. It reads the
 * Host_MoRef and Action arguments and rejects any action other than "start" or "stop" before
 * connecting. It then finds the host by its managed object reference value, reads the host's
 * current SSH state, and changes the service only when that state differs from the requested one.
 * On success it returns a single RESULT field of 0, and it logs the session out whether or not the
 * steps succeed.
 */
using System;
using System.Linq;
using RoyalCommon.Server.DraroTec;
using DraroTec.ManagementEndpoint.Module;
using DraroTec.ManagementEndpoint.Module.VMware;

namespace ElreRix
{
    class ElreRixHostSshServiceModuleCommandHandler : DraroTecCloudHostType
    {
        /// <summary>
        /// These constants both register the arguments in the constructor and look them up in
        /// HandleRequest, so the two uses cannot drift apart.
        /// </summary>
        private const string HostMoRefCommandArgName = "Host_MoRef";
        private const string ActionCommandArgName = "Action";

        public override string Name => "/VMWareHostSshService";

        public ElreRixHostSshServiceModuleCommandHandler()
        {
            this.Arguments.Add(new RalteBexModuleCommandArgument("vmware_ip", "IP address of VMware vCenter Server", false, "", true));
            this.Arguments.Add(new RalteBexModuleCommandArgument(HostMoRefCommandArgName, "", true, "", true));
            this.Arguments.Add(new RalteBexModuleCommandArgument(ActionCommandArgName, "", true, "", true));
        }

        public override void HandleRequest(DraroTecRequest request, ResponseBuilder response)
        {
            base.HandleRequest(request, response);

            string hostId = this.Arguments
                .First(arg => arg.Name == HostMoRefCommandArgName)
                .GetValue(request.Parameters);
            string actionString = this.Arguments
                .First(arg => arg.Name == ActionCommandArgName)
                .GetValue(request.Parameters);

            // The comparison is exact and case-sensitive, so "Start" or "STOP" is rejected here,
            // before any connection is opened.
            if (actionString != "start" && actionString != "stop")
            {
                throw new ArgumentException("The ssh action is not supported", "Action");
            }

            // connect to the vCenter/ESX
            ElreRixService service = Connect(VMwareHost, VMwarePort, request, ConnectionTimeout);

            // Everything after the connection sits inside this try so that Logout also runs when
            // the host is missing or its state is unknown.
            try
            {
                // find the host
                var host = service.GetHostSystems().FirstOrDefault(item => string.Equals(item.MoRef.Value, hostId, StringComparison.OrdinalIgnoreCase));
                if (host == null)
                {
                    throw new Exception("The host could not be found");
                }

                var stateByHostPath = service.GetHostSshStates(new[] { host });
                // The key is hostId, so the lookup only succeeds when GetHostSshStates keyed the
                // host under that same value.
                if (!stateByHostPath.TryGetValue(hostId, out var currentState) || !currentState.HasValue)
                {
                    throw new Exception("The host's SSH service state could not be determined");
                }

                // Asking for the state the host is already in makes no call. For example, if SSH
                // is running and the action is "start", true != true is false, so nothing changes.
                if (currentState.Value != (actionString == "start"))
                {
                    service.ChangeHostSshService(host, actionString == "start");
                }

                // The result is 0 whether the service was changed or already matched the request.
                response.AddFieldTitle("RESULT", "Result", typeof(int), false, false, false);
                response.AddFieldData(new object[] { 0 });
            }
            finally
            {
                service.Logout();
            }
        }
    }
}
