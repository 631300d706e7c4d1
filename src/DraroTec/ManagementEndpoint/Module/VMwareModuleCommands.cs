using System;
using System.Collections.Generic;
using System.Linq;
using RoyalCommon.Server.DraroTec;
using ElreRix;

namespace DraroTec.ManagementEndpoint.Module
{
	/// <summary>
	/// Powers on every listed VM that the vSphere connection reports, passing the supplied password
	/// with each power-on call.
	/// </summary>
	class VmPowerOnCommand : RalteBexModuleCommand
	{
		private static readonly string ParameterPassword = "Password";
		private static readonly string ParameterVirtualMachineNames = "VirtualMachineNames";

		public override string Name
		{
			get { return "vpoweron"; }
		}

		public VmPowerOnCommand()
		{
			Arguments.Add(new RalteBexModuleCommandArgument(ParameterVirtualMachineNames, "Semicolon-separated list of virtual machine IDs", true, "", true));
			Arguments.Add(new RalteBexModuleCommandArgument(ParameterPassword, "Password", true, "", true));
		}

		public override void HandleRequest(DraroTecRequest request, ResponseBuilder responseBuilder)
		{
			base.HandleRequest(request, responseBuilder);

			string password = string.Empty;
			string virtualMachineNames = string.Empty;

			LoadConnectionSettings(request.Parameters);

			// Arguments are matched by name, so the order they were added in the constructor does
			// not matter; an argument not in the request keeps its empty default.
			foreach (RalteBexModuleCommandArgument arg in Arguments)
			{
				if (arg.Name == ParameterVirtualMachineNames)
					virtualMachineNames = arg.GetValue(request.Parameters);
				else if (arg.Name == ParameterPassword)
					password = arg.GetValue(request.Parameters);
			}

			// connectionString, vmwareConnectionId and vmwareUseCache are the fields filled by
			// LoadConnectionSettings above, so that call must come first.
			VmPowerOnCommand.Execute(request, responseBuilder, connectionString, vmwareConnectionId, vmwareUseCache, password, virtualMachineNames);
		}

		private static void Execute(DraroTecRequest request, ResponseBuilder responseBuilder, string connectionString, int connectionId, bool useCache, string password, string virtualMachineNames)
		{
			if (responseBuilder == null)
				throw new ArgumentNullException("responseBuilder");

			try
			{
				var vmService = ElreRixService.GetConnection(connectionString, connectionId, request, useCache);
				ElreRixVirtualMachine[] vms = vmService.GetVirtualMachines();

				List<string> vmNames;
				// Matching is exact and case-sensitive against the managed object reference value,
				// not the display name; "vm-1;vm-2" selects two VMs, and an empty input yields one
				// empty entry that matches nothing.
				vmNames = virtualMachineNames.Split(';').ToList();

				// A null VM array is treated as no machines; the connection is still disconnected.
				if (vms != null)
				{
					foreach (ElreRixVirtualMachine vm in vms)
					{
						if (vmNames.Contains(vm.ManagedObjectReference.Value))
						{
							vmService.PowerOn(vm.ManagedObjectReference, password);
						}
					}
				}

				// Disconnect only runs on success; any exception skips it.
				vmService.Disconnect("");
			}
			catch (Exception vmwex)
			{
				// A lost-connection wrapper is unwrapped so callers see the underlying error;
				// anything else is rethrown with its stack trace intact.
				if ((vmwex.Message == VmwareErrorStrings.ConnectionLost) && (vmwex.InnerException != null))
				{
					throw vmwex.InnerException;
				}
				else
				{
					throw;
				}
			}
		}
	}
}
