/*
 * Reports the power state of chosen virtual machines as the "vlist" command. HandleRequest takes
 * the machine-ID list and password from the request arguments and declares four string columns.
 * Execute then connects, fetches all machines, writes one row for each machine whose reference
 * value is listed, and logs out at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RoyalCommon.Server.DraroTec;
using ElreRix;
using DraroTec.ManagementEndpoint.Module.VMware;

namespace DraroTec.ManagementEndpoint.Module
{
	class DraroTecVMList : DraroTecCloudHostType
	{
		private static readonly string ParameterVmwareIp = "vmware_ip";
		private static readonly string ParameterPassword = "Password";
		private static readonly string ParameterVirtualMachineNames = "VirtualMachineNames";

		public override string Name
		{
			get { return "vlist"; }
		}

		public DraroTecVMList()
		{
			Arguments.Add(new RalteBexModuleCommandArgument(ParameterVmwareIp, "IP address of VMware vCenter Server", false, "", true));
			Arguments.Add(new RalteBexModuleCommandArgument(ParameterVirtualMachineNames, "Semicolon-separated list of virtual machine IDs", true, "", true));
			Arguments.Add(new RalteBexModuleCommandArgument(ParameterPassword, "Password", true, "", true));
		}

		public override void HandleRequest(DraroTecRequest request, ResponseBuilder responseBuilder)
		{
			base.HandleRequest(request, responseBuilder);

			string password = String.Empty;
			string virtualMachineNames = string.Empty;

			foreach (RalteBexModuleCommandArgument arg in Arguments)
			{
				if (arg.Name == ParameterVirtualMachineNames)
					virtualMachineNames = arg.GetValue(request.Parameters);
				else if (arg.Name == ParameterPassword)
					password = arg.GetValue(request.Parameters);
			}

			// Column titles are added before any row, and their order (ID, Password, PowerState,
			// IP) is the order of the values that each row passes to AddFieldData.
			responseBuilder.AddFieldTitle("ID", "ID", typeof(string), false, false, false);
			responseBuilder.AddFieldTitle("Password", "Password", typeof(string), false, false, false);
			responseBuilder.AddFieldTitle("PowerState", "PowerState", typeof(string), false, false, false);
			responseBuilder.AddFieldTitle("IP", "IP", typeof(string), true, false, false);

			Execute(request, responseBuilder, VMwareHost, VMwarePort, password, virtualMachineNames);
		}

		private void Execute(DraroTecRequest request, ResponseBuilder responseBuilder, string vmware_ip, int vmware_port, string password, string virtualMachineNames)
		{
			ElreRixService vmService = null;
			try
			{
				vmService = Connect(vmware_ip, vmware_port, request, ConnectionTimeout);
				ElreRixVirtualMachine[] vms = vmService.GetVirtualMachines();

				// Splitting is exact and untrimmed: "vm-12;vm-40" gives "vm-12" and "vm-40", but
				// "vm-12; vm-40" gives " vm-40", which matches no machine.
				List<string> vmNames = virtualMachineNames.Split(';').ToList();

				if (vms != null)
				{
					foreach (ElreRixVirtualMachine vm in vms)
					{
						if (vmNames.Contains(vm.MoRef.Value))
						{
							string powerState = vm.Runtime.PowerState.ToString();
							// The Password column is always written empty, and the IP column holds
							// the caller's address from the request, not the machine's.
							responseBuilder.AddFieldData(new object[] { vm.MoRef.Value, string.Empty, powerState, request.ClientIP });
						}
					}
				}
			}
			catch (Exception vmwex)
			{
				// A failure with exactly this message and an inner exception is replaced by that
				// inner exception; any other failure is rethrown with its stack trace intact.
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
				// vmService stays null when Connect throws, so the null-conditional call skips
				// Logout in that case.
				vmService?.Logout();
			}
		}
	}
}
