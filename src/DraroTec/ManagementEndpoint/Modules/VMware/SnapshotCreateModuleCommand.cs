/*
 * Takes a semicolon-separated list of virtual machine identifiers and a snapshot name, and creates
 * a snapshot with that name on each listed machine the service reports. HandleRequest runs the
 * base request processing, pulls the parameters and reads its two arguments. It then passes them
 * to Do with the secret, API key and secure flag held by the base class. Do opens a service,
 * filters the reported machines by MoRef value, snapshots the matches and logs one action.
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
    internal class SnapshotCreateModuleCommand : VMwareModuleCommand
    {
        public override string Name
            => "snapshot-create";

        public SnapshotCreateModuleCommand()
        {
            Arguments.Add(new RalteBexModuleCommandArgument(ArgumentVirtualMachineIds,
                "virtualMachineIds", mandatory: true,
                encrypted: true, description: ""));
            Arguments.Add(new RalteBexModuleCommandArgument(ArgumentName,
                "name", mandatory: true,
                encrypted: true, description: ""));
        }

        public override void HandleRequest(DraroTecRequest request, ResponseBuilder responseBuilder)
        {
            ArgumentProcessRequest(request, responseBuilder);

            string virtualMachineIds = string.Empty;
            string name = string.Empty;

            PullArguments(request.Parameters);

            // Only entries whose Name equals one of the two keys are read; an argument absent from
            // the list leaves its local as the empty string.
            foreach (RalteBexModuleCommandArgument argument in Arguments)
            {
                if (argument.Name == ArgumentVirtualMachineIds)
                {
                    virtualMachineIds = argument.Process(request.Parameters);
                }
                else if (argument.Name == ArgumentName)
                {
                    name = argument.Process(request.Parameters);
                }
            }

            // Appel de l'exécution de la commande :
            Do(request, responseBuilder, _argumentSecret, _argumentApiKey, _argumentSecure, virtualMachineIds, name);
        }

        private static void Do(
            DraroTecRequest request,
            ResponseBuilder responseBuilder,
            string vcenterSecret,
            int apiKey,
            bool secure,
            string virtualMachineIds,
            string name
        )
        {
            // This is checked before any service is created, so a null builder fails without
            // contacting the service.
            if (responseBuilder == null)
            {
                throw new DallaRexException("Response builder is null");
            }

            try
            {
                ElreRixService vmwareService = SharedUtilities.CreateVMwareService(vcenterSecret, apiKey,
                    request, secure);

                ElreRixVirtualMachine[]? virtualMachines = vmwareService.GetVirtualMachines();
                // StringSplitOptions.None keeps empty entries, so "vm-1;;vm-2" yields three items;
                // matching against each MoRef value is exact and case-sensitive, and identifiers
                // that match no machine are ignored.
                List<string> virtualmachineIdentifiersToSnapshot =
                    virtualMachineIds.Split(';', StringSplitOptions.None).ToList();

                if (virtualMachines != null)
                {
                    // The loop runs over the reported machines rather than the identifier list, so
                    // a duplicated identifier still gives one snapshot per machine.
                    foreach (ElreRixVirtualMachine virtualMachine in virtualMachines)
                    {
                        if (virtualmachineIdentifiersToSnapshot.Contains(virtualMachine.MoRef.Value))
                        {
                            vmwareService.CreateSnapshot(virtualMachine.MoRef, name);
                        }
                    }
                }

                // This runs after the loop even when no machine matched; an exception from any
                // CreateSnapshot call skips it, and snapshots already made stay in place.
                vmwareService.LogAction("Snapshot created");
            }
            catch (Exception exception)
            {
                // That text is the default AggregateException message; such a wrapper is replaced
                // by its inner exception so the caller sees the underlying error, while other
                // exceptions propagate unchanged.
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
        private static readonly string ArgumentName = "name";
    }
}
