using System;
using System.Collections.Generic;
using RoyalCommon.Server.DraroTec;
using ElreRix;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    /// <summary>
    /// Base of the cloud host commands: reads the vCenter/ESXi connection from the request and opens
    /// the ElreRix service on it. Each command registers its own vmware_ip argument; the port,
    /// credentials and certificate option are registered here.
    /// </summary>
    internal abstract class DraroTecCloudHostType : RalteBexModuleCommandBase
    {
        private static readonly string _vmware_ip_ = "vmware_ip";
        private static readonly string _vmware_port_ = "vmware_port";
        private static readonly string _vmware_user_ = "vmware_user";
        private static readonly string _vmware_password_ = "vmware_password";
        private static readonly string _vmware_ignore_certificate_errors_ = "vmware_ignore_certificate_errors";

        protected string VMwareHost = string.Empty;
        protected int VMwarePort = 443;
        protected TimeSpan ConnectionTimeout = TimeSpan.FromMinutes(1);

        private string vmware_user = string.Empty;
        private string vmware_password = string.Empty;
        private bool vmware_ignore_certificate_errors;

        protected DraroTecCloudHostType()
        {
            this.Arguments.Add(new RalteBexModuleCommandArgument(_vmware_port_, "Port of VMware vCenter Server", false, "443", true));
            this.Arguments.Add(new RalteBexModuleCommandArgument(_vmware_user_, "User name for VMware vCenter Server", false, "", true));
            this.Arguments.Add(new RalteBexModuleCommandArgument(_vmware_password_, "Password for VMware vCenter Server", false, "", true));
            this.Arguments.Add(new RalteBexModuleCommandArgument(_vmware_ignore_certificate_errors_, "Accept the server's certificate without validation", false, "false", true));
        }

        public override void HandleRequest(DraroTecRequest request, ResponseBuilder response)
        {
            foreach (var arg in this.Arguments)
            {
                if (arg.Name == _vmware_ip_)
                    VMwareHost = arg.GetValue(request.Parameters);
                else if (arg.Name == _vmware_port_)
                    VMwarePort = int.Parse(arg.GetValue(request.Parameters));
                else if (arg.Name == _vmware_user_)
                    vmware_user = arg.GetValue(request.Parameters);
                else if (arg.Name == _vmware_password_)
                    vmware_password = arg.GetValue(request.Parameters);
                else if (arg.Name == _vmware_ignore_certificate_errors_)
                    bool.TryParse(arg.GetValue(request.Parameters), out vmware_ignore_certificate_errors);
            }
        }

        /// <summary>
        /// Opens the service at https://host:port/sdk and logs in with the request's credentials.
        /// </summary>
        protected ElreRixService Connect(string vmware_ip, int vmware_port, DraroTecRequest request, TimeSpan timeout)
        {
            var service = new ElreRixService($"https://{vmware_ip}:{vmware_port}");
            service.Connect(vmware_ignore_certificate_errors, timeout);
            service.Login(vmware_user, vmware_password);
            return service;
        }

        protected Tuple<ElreRixHostSystem, ElreRixDatacenter> FindHostAndDatacenter(ElreRixVirtualMachine machine, IEnumerable<ElreRixFolder> folders, IEnumerable<ElreRixDatacenter> datacenters, IEnumerable<ElreRixHostSystem> hosts, IEnumerable<ElreRixVirtualApp> vapps)
        {
            return machine.GetHostSystemAndDataCenter(folders, datacenters, hosts, vapps);
        }
    }
}
