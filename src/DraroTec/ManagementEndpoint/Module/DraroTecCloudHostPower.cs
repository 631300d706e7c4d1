using System;
using System.Collections.Generic;
using System.Linq;
using RoyalCommon.Server.DraroTec;
using ElreRix;
using DraroTec.ManagementEndpoint.Module.VMware;

namespace DraroTec.ManagementEndpoint.Module
{
	/// <summary>
	/// Applies one power state to every listed VM; one integer 0 is appended to the response per VM
	/// acted on.
	/// </summary>
	class DraroTecCloudHostPower : DraroTecCloudHostType
	{
		private static readonly string ParameterVmwareIp = "vmware_ip";
		private static readonly string ParameterVirtualMachineNames = "VirtualMachineNames";
		private static readonly string ParameterPowerState = "PowerState";

		public override string Name
		{
			get { return "vpower"; }
		}

		public DraroTecCloudHostPower()
		{
			Arguments.Add(new RalteBexModuleCommandArgument(ParameterVmwareIp, "IP address of VMware vCenter Server", false, "", true));
			Arguments.Add(new RalteBexModuleCommandArgument(ParameterVirtualMachineNames, "Semicolon-separated list of virtual machine IDs", true, "", true));
			Arguments.Add(new RalteBexModuleCommandArgument(ParameterPowerState, "Power state to apply", true, "", true));
		}

		public override void HandleRequest(DraroTecRequest request, ResponseBuilder responseBuilder)
		{
			base.HandleRequest(request, responseBuilder);

			string virtualMachineNames = string.Empty;
			string newState = string.Empty;

			foreach (RalteBexModuleCommandArgument arg in Arguments)
			{
				if (arg.Name == ParameterVirtualMachineNames)
					virtualMachineNames = arg.GetValue(request.Parameters);
				else if (arg.Name == ParameterPowerState)
					newState = arg.GetValue(request.Parameters);
			}

			// One RESULT value of 0 is added for each machine acted on.
			responseBuilder.AddFieldTitle("RESULT", "Result", typeof(int), false, false, false);

			Execute(request, responseBuilder, VMwareHost, VMwarePort, virtualMachineNames, newState);
		}

		private void Execute(DraroTecRequest request, ResponseBuilder responseBuilder, string vmware_ip, int vmware_port, string virtualMachineNames, string newState)
		{
			ElreRixVirtualMachine[] vms = null;

			ElreRixService vmService = null;
			try
			{
				vmService = Connect(vmware_ip, vmware_port, request, ConnectionTimeout);
				vms = vmService.GetVirtualMachines();

				List<string> vmNames = virtualMachineNames.Split(';').ToList();

				if (vms != null)
				{
					foreach (ElreRixVirtualMachine vm in vms)
					{
						if (vmNames.Contains(vm.MoRef.Value))
						{
							ManagedObjectReference mor = vm.MoRef;

							// State keywords are case-sensitive and must be exactly one of the
							// cases below.
							switch (newState)
							{
								// Power-on here targets the VM's current host, unlike
								// VmPowerOnCommand, which lets the server choose the host.
								case "on":
									vmService.PowerOnVM(mor, vm.Runtime.Host);
									responseBuilder.AddFieldData(new object[] { 0 });
									break;

								case "off":
									vmService.PowerOffVM(mor);
									responseBuilder.AddFieldData(new object[] { 0 });
									break;

								case "susp":
									vmService.SuspendVM(mor);
									responseBuilder.AddFieldData(new object[] { 0 });
									break;

								case "shutdown":
									vmService.ShutdownGuest(mor);
									responseBuilder.AddFieldData(new object[] { 0 });
									break;

								case "reboot":
									vmService.RebootGuest(mor);
									responseBuilder.AddFieldData(new object[] { 0 });
									break;

								case "reset":
									vmService.ResetVM(mor);
									responseBuilder.AddFieldData(new object[] { 0 });
									break;

								case "standby":
									vmService.StandbyGuest(mor);
									responseBuilder.AddFieldData(new object[] { 0 });
									break;

								// An unknown state only throws once a listed VM matches, so a
								// bad state with no matching VMs completes silently; VMs
								// earlier in the array may already have changed state.
								default:
									throw new ManagementCommandException(string.Format("{0} is not a valid state setting", newState));
							}
						}
					}
				}
			}
			catch(Exception vmwex)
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
				vmService?.Logout();
			}
		}
	}
}
