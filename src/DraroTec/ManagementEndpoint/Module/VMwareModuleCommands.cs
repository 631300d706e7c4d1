/*
 * Powers on the virtual machines named in a request as the "vpoweron" command. HandleRequest runs
 * the base handler, reads the machine-ID list and password from the registered arguments, and
 * passes them to Execute. Execute connects, fetches all machines, issues a power-on for each one
 * whose reference value is in the list, and then logs out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RoyalCommon.Server.DraroTec;
using ElreRix;
using DraroTec.ManagementEndpoint.Module.VMware;

namespace DraroTec.ManagementEndpoint.Module
{
	/// <summary>
	/// Powers on every listed VM that the vSphere connection reports, on the host the server
	/// chooses.
	/// </summary>
	class VmPowerOnCommand : DraroTecCloudHostType
	{
		private static readonly string ParameterVmwareIp = "vmware_ip";
		private static readonly string ParameterPassword = "Password";
		private static readonly string ParameterVirtualMachineNames = "VirtualMachineNames";

		public override string Name
		{
			get { return "vpoweron"; }
		}

		public VmPowerOnCommand()
		{
			// HandleRequest finds these arguments by comparing Name with the constants above, so a
			// renamed constant leaves its local value as the empty string.
			Arguments.Add(new RalteBexModuleCommandArgument(ParameterVmwareIp, "IP address of VMware vCenter Server", false, "", true));
			Arguments.Add(new RalteBexModuleCommandArgument(ParameterVirtualMachineNames, "Semicolon-separated list of virtual machine IDs", true, "", true));
			Arguments.Add(new RalteBexModuleCommandArgument(ParameterPassword, "Password", true, "", true));
		}

		public override void HandleRequest(DraroTecRequest request, ResponseBuilder responseBuilder)
		{
			base.HandleRequest(request, responseBuilder);

			string password = string.Empty;
			string virtualMachineNames = string.Empty;

			foreach (RalteBexModuleCommandArgument arg in Arguments)
			{
				if (arg.Name == ParameterVirtualMachineNames)
					virtualMachineNames = arg.GetValue(request.Parameters);
				else if (arg.Name == ParameterPassword)
					password = arg.GetValue(request.Parameters);
			}

			// VMwareHost and VMwarePort are the fields filled by base.HandleRequest above, so that
			// call must come first.
			Execute(request, responseBuilder, VMwareHost, VMwarePort, password, virtualMachineNames);
		}

		private void Execute(DraroTecRequest request, ResponseBuilder responseBuilder, string vmware_ip, int vmware_port, string password, string virtualMachineNames)
		{
			// This check runs before Connect, so a missing builder fails without opening a
			// connection.
			if (responseBuilder == null)
				throw new ArgumentNullException("responseBuilder");

			ElreRixService vmService = null;
			try
			{
				vmService = Connect(vmware_ip, vmware_port, request, ConnectionTimeout);
				ElreRixVirtualMachine[] vms = vmService.GetVirtualMachines();

				// Matching is exact, case-sensitive and untrimmed: "vm-7;vm-9" matches both
				// machines, while "vm-7;VM-9" or "vm-7; vm-9" matches only vm-7.
				List<string> vmNames = virtualMachineNames.Split(';').ToList();

				// A null VM array is treated as no machines.
				if (vms != null)
				{
					foreach (ElreRixVirtualMachine vm in vms)
					{
						if (vmNames.Contains(vm.MoRef.Value))
						{
							// Calls run one at a time in the order the server returned the
							// machines; a throw here stops the loop, so listed machines after it
							// are not powered on.
							vmService.PowerOnVM(vm.MoRef, null);
						}
					}
				}
			}
			catch (Exception vmwex)
			{
				if ((vmwex.Message == "CSM.REQUEST.FILTER") && (vmwex.InnerException != null))
				{
					throw vmwex.InnerException;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Logout runs whether the power-on succeeded or threw.
				vmService?.Logout();
			}
		}
	}
}
