/*
 * Defines two request handlers that act on virtual machines picked from a semicolon-separated
 * identifier list. One applies a named power action to each match, and the other runs a command on
 * each match and returns one table row per machine. Both follow the same path: base request
 * processing, a parameter pull and reading their two arguments from Arguments. A static Do then
 * opens a service from the base-held secret, API key and secure flag, filters the reported
 * machines by MoRef value, acts on them and logs once. Both unwrap AggregateException-style
 * failures the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CytaTro.Server.DraroTec;
using DallaRex;
using DraroTec.ManagementEndpoint.Module;
using ElreRix;
using VMware.Vim;

namespace DraroTec.ManagementEndpoint.Modules.VMware
{
    /// <summary>
    /// Maps the action argument to one service call per matched machine; the accepted values are
    /// the lowercase strings set in the static constructor.
    /// </summary>
    internal class VirtualMachinePowerModuleCommand : VMwareModuleCommand
    {
        private static readonly string ArgumentVirtualMachineIds;
        private static readonly string ArgumentAction;
        private static readonly string ActionPowerOn;
        private static readonly string ActionPowerOff;
        private static readonly string ActionReset;
        private static readonly string ActionSuspend;
        private static readonly string ActionShutdownGuest;
        private static readonly string ActionRebootGuest;
        private static readonly string ActionStandbyGuest;

        public override string Name
            => "virtualmachine-power";

        /// <summary>
        /// The argument keys used here are assigned by the static constructor, which the runtime
        /// runs before this instance constructor, so they are not null when registered.
        /// </summary>
        public VirtualMachinePowerModuleCommand()
        {
            Arguments.Add(new RalteBexModuleCommandArgument(ArgumentVirtualMachineIds,
                "virtualMachineIds", mandatory: true, encrypted: true, description: ""));
            Arguments.Add(new RalteBexModuleCommandArgument(ArgumentAction,
                "action", mandatory: true, encrypted: true, description: ""));
        }

        public override void HandleRequest(DraroTecRequest request, ResponseBuilder responseBuilder)
        {
            ArgumentProcessRequest(request, responseBuilder);

            string virtualMachineIds = string.Empty;
            string action = string.Empty;

            PullArguments(request.Parameters);

            // Only the two known keys are read; an argument missing from the list leaves its local
            // as the empty string, which then matches no action.
            foreach (RalteBexModuleCommandArgument argument in Arguments)
            {
                if (argument.Name == ArgumentVirtualMachineIds)
                {
                    virtualMachineIds = argument.Process(request.Parameters);
                }
                else if (argument.Name == ArgumentAction)
                {
                    action = argument.Process(request.Parameters);
                }
            }

            // Appel de l'exécution de la commande :
            Do(request, responseBuilder, _argumentSecret, _argumentApiKey, _argumentSecure, virtualMachineIds, action);
        }

        private static void Do(
            DraroTecRequest request,
            ResponseBuilder responseBuilder,
            string vcenterSecret,
            int apiKey,
            bool secure,
            string virtualMachineIds,
            string action
        )
        {
            try
            {
                ElreRixService vmwareService =
                    SharedUtilities.CreateVMwareService(vcenterSecret, apiKey, request, secure);

                ElreRixVirtualMachine[]? virtualMachines = vmwareService.GetVirtualMachines();
                // Empty entries are kept by StringSplitOptions.None; for example "vm-1;vm-2" gives
                // two identifiers, each compared exactly and case-sensitively with each machine's
                // MoRef value.
                List<string> virtualMachineIdentifiers =
                    virtualMachineIds.Split(';', StringSplitOptions.None).ToList();

                if (virtualMachines != null)
                {
                    foreach (ElreRixVirtualMachine virtualMachine in virtualMachines)
                    {
                        // Unlisted machines are skipped before the action is examined, so an
                        // unknown action raises an error only once some machine matches; with no
                        // match the call completes without setting a result.
                        if (!virtualMachineIdentifiers.Contains(virtualMachine.MoRef.Value))
                        {
                            continue;
                        }

                        ManagedObjectReference reference = virtualMachine.MoRef;

                        if (action == ActionPowerOn)
                        {
                            // Power-on is the only action that is also given the host recorded in
                            // the machine's runtime information.
                            vmwareService.PowerOn(reference, virtualMachine.Runtime.Host);
                            // The result is set to success after each call returns, so with
                            // several matches it is set repeatedly, and a later failure still
                            // throws before the loop ends.
                            responseBuilder.SetResult(ResponseResult.Success);
                        }
                        else if (action == ActionPowerOff)
                        {
                            vmwareService.PowerOff(reference);
                            responseBuilder.SetResult(ResponseResult.Success);
                        }
                        else if (action == ActionReset)
                        {
                            vmwareService.Reset(reference);
                            responseBuilder.SetResult(ResponseResult.Success);
                        }
                        else if (action == ActionSuspend)
                        {
                            vmwareService.Suspend(reference);
                            responseBuilder.SetResult(ResponseResult.Success);
                        }
                        else if (action == ActionShutdownGuest)
                        {
                            vmwareService.ShutdownGuest(reference);
                            responseBuilder.SetResult(ResponseResult.Success);
                        }
                        else if (action == ActionRebootGuest)
                        {
                            vmwareService.RebootGuest(reference);
                            responseBuilder.SetResult(ResponseResult.Success);
                        }
                        else if (action == ActionStandbyGuest)
                        {
                            vmwareService.StandbyGuest(reference);
                            responseBuilder.SetResult(ResponseResult.Success);
                        }
                        else
                        {
                            // Comparison is ordinal and case-sensitive, so "PowerOn" lands here;
                            // machines earlier in the array have already been acted on, and the
                            // log entry is skipped.
                            throw new ArgumentException($"Unknown action '{action}'");
                        }
                    }
                }

                vmwareService.LogAction("Power action executed");
            }
            catch (Exception exception)
            {
                // The default AggregateException message marks a wrapper; its inner exception is
                // rethrown so callers see the actual service error, and everything else propagates
                // as is.
                if (exception.Message == "One or more errors occurred.")
                {
                    if (exception.InnerException != null)
                    {
                        throw exception.InnerException;
                    }

                    throw;
                }

                throw;
            }
        }

        /// <summary>
        /// Gives the argument keys and the action words their values; the action strings are what
        /// callers must send, matched exactly.
        /// </summary>
        static VirtualMachinePowerModuleCommand()
        {
            ArgumentVirtualMachineIds = "virtualMachineIds";
            ArgumentAction = "action";
            ActionPowerOn = "poweron";
            ActionPowerOff = "poweroff";
            ActionReset = "reset";
            ActionSuspend = "suspend";
            ActionShutdownGuest = "shutdown";
            ActionRebootGuest = "reboot";
            ActionStandbyGuest = "standby";
        }
    }

    /// <summary>
    /// Runs a caller-supplied command on every listed machine the service reports and returns the
    /// output as table rows.
    /// </summary>
    internal class VirtualMachineCommandModuleCommand : VMwareModuleCommand
    {
        public override string Name
            => "virtualmachine-command";

        public VirtualMachineCommandModuleCommand()
        {
            Arguments.Add(new RalteBexModuleCommandArgument(ArgumentVirtualMachineIds,
                "virtualMachineIds", mandatory: true, encrypted: true, description: ""));
            Arguments.Add(new RalteBexModuleCommandArgument(ArgumentCommand,
                "command", mandatory: true, encrypted: true,
                description: "Command to run on the virtual machines"));
        }

        public override void HandleRequest(DraroTecRequest request, ResponseBuilder responseBuilder)
        {
            ArgumentProcessRequest(request, responseBuilder);

            string virtualMachineIds = string.Empty;
            string command = string.Empty;

            PullArguments(request.Parameters);

            // As in the power handler, only the two known keys are read; other entries in
            // Arguments are left alone.
            foreach (RalteBexModuleCommandArgument argument in Arguments)
            {
                if (argument.Name == ArgumentVirtualMachineIds)
                {
                    virtualMachineIds = argument.Process(request.Parameters);
                }
                else if (argument.Name == ArgumentCommand)
                {
                    command = argument.Process(request.Parameters);
                }
            }

            // Columns are declared before Do runs because each row added there is positional and
            // must follow this VmId, Command, Result, User order.
            responseBuilder.AddColumn("VmId", "VmId", typeof(string), false, false);
            responseBuilder.AddColumn("Command", "Executed command", typeof(string), false, false);
            responseBuilder.AddColumn("Result", "Result", typeof(string), false, false);
            responseBuilder.AddColumn("User", "User", typeof(string), true, false);

            // Appel de l'exécution de la commande :
            Do(request, responseBuilder, _argumentSecret, _argumentApiKey, _argumentSecure, virtualMachineIds, command);
        }

        private static void Do(
            DraroTecRequest request,
            ResponseBuilder responseBuilder,
            string vcenterSecret,
            int apiKey,
            bool secure,
            string virtualMachineIds,
            string command
        )
        {
            try
            {
                ElreRixService vmwareService =
                    SharedUtilities.CreateVMwareService(vcenterSecret, apiKey, request, secure);

                ElreRixVirtualMachine[]? virtualMachines = vmwareService.GetVirtualMachines();
                // Identifiers are split on ';' with empty entries kept and are matched exactly
                // against MoRef values; unmatched identifiers produce no row.
                List<string> virtualMachineIdentifiers =
                    virtualMachineIds.Split(';', StringSplitOptions.None).ToList();

                if (virtualMachines != null)
                {
                    foreach (ElreRixVirtualMachine virtualMachine in virtualMachines)
                    {
                        if (virtualMachineIdentifiers.Contains(virtualMachine.MoRef.Value))
                        {
                            // The command is directed at the matched machine and runs once for
                            // each; its output goes in that machine's row.
                            string output = vmwareService.RunCommand(virtualMachine.MoRef, command);
                            // The object array follows the column order declared in HandleRequest,
                            // and request.UserName fills the User column for every row.
                            responseBuilder.AddTableRow(new object[]
                            {
                                virtualMachine.MoRef.Value,
                                command,
                                output,
                                request.UserName
                            });
                        }
                    }
                }

                // The command text is logged once per request, after all rows, even if no machine
                // matched; a failing RunCommand skips it, and rows already added remain in the
                // builder.
                vmwareService.LogAction(command);
            }
            catch (Exception exception)
            {
                // This is the same unwrapping as in the other handlers: a wrapper carrying the
                // default AggregateException message is replaced by its inner exception.
                if (exception.Message == "One or more errors occurred.")
                {
                    if (exception.InnerException != null)
                    {
                        throw exception.InnerException;
                    }

                    throw;
                }

                throw;
            }
        }

        private static readonly string ArgumentVirtualMachineIds = "virtualMachineIds";
        private static readonly string ArgumentCommand = "command";
    }
}
