using System;
using System.Collections.Generic;
using System.Linq;
using RoyalCommon.Server.DraroTec;
using ElreRix;

namespace DraroTec.ManagementEndpoint.Module
{
	/// <summary>
	/// Returns one row per listed VM with its ID, an empty Password column, its power state and the
	/// client IP.
	/// </summary>
	class VmListCommand : RalteBexModuleCommand
	{
		private static readonly string ParameterPassword = "Password";
		private static readonly string ParameterVirtualMachineNames = "VirtualMachineNames";

		public override string Name
		{
			get { return "vlist"; }
		}

		public VmListCommand()
		{
			Arguments.Add(new RalteBexModuleCommandArgument(ParameterVirtualMachineNames, "Semicolon-separated list of virtual machine IDs", true, "", true));
			Arguments.Add(new RalteBexModuleCommandArgument(ParameterPassword, "Password", true, "", true));
		}

		public override void HandleRequest(DraroTecRequest request, ResponseBuilder responseBuilder)
		{
			base.HandleRequest(request, responseBuilder);

			string password = String.Empty;
			string virtualMachineNames = string.Empty;

			LoadConnectionSettings(request.Parameters);

			foreach (RalteBexModuleCommandArgument arg in Arguments)
			{
				if (arg.Name == ParameterVirtualMachineNames)
					virtualMachineNames = arg.GetValue(request.Parameters);
				else if (arg.Name == ParameterPassword)
					password = arg.GetValue(request.Parameters);
			}

			// Columns must be declared before Execute appends rows, and in the same order as the
			// row arrays: ID, Password, PowerState, IP.
			responseBuilder.Append("ID", "ID", typeof(string), false, false);
			responseBuilder.Append("Password", "Password", typeof(string), false, false);
			responseBuilder.Append("PowerState", "PowerState", typeof(string), false, false);
			responseBuilder.Append("IP", "IP", typeof(string), true, false);

			VmListCommand.Execute(request, responseBuilder, connectionString, vmwareConnectionId, vmwareUseCache, password, virtualMachineNames);
		}

		private static void Execute(DraroTecRequest request, ResponseBuilder responseBuilder, string connectionString, int connectionId, bool useCache, string password, string virtualMachineNames)
		{
			try
			{
				var vmService = ElreRixService.GetConnection(connectionString, connectionId, request, useCache);
				ElreRixVirtualMachine[] vms = vmService.GetVirtualMachines();

				List<string> vmNames;
				vmNames = virtualMachineNames.Split(';').ToList();

				if (vms != null)
				{
					foreach (ElreRixVirtualMachine vm in vms)
					{
						if (vmNames.Contains(vm.ManagedObjectReference.Value))
						{
							// The power state is read through the service with the password rather
							// than from the VM object, so every row gets the result of the same
							// call.
							string powerState = vmService.GetPowerState(password);
							// The IP column holds the requesting client's address, not the VM's.
							responseBuilder.AppendRow(new object[] { vm.ManagedObjectReference.Value, string.Empty, powerState, request.ClientIP });
						}
					}
				}

				// Unlike the power commands, the password is passed to Disconnect here.
				vmService.Disconnect(password);
			}
			catch (Exception vmwex)
			{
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
