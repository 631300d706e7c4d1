/*
 * Implements three VMware commands for the management endpoint: running a power or maintenance
 * action on selected machines, loading an application once per selected virtual machine, and
 * listing host systems. Each handler calls base.HandleRequest first and gets a service from
 * CemealService.Instance using the inherited server address, port and hostname flag. It then calls
 * UnloadApplication on that service in a finally block. The two selection commands split their
 * argument on ';' and match each entry exactly against every virtual machine's Reference.Value.
 * Both rethrow every error, unwrapping the inner exception when the message is "Session expired".
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using RoyalCommon.Server.DraroTec;
using RoyalDocument;
using DraroTec.ManagementEndpoint.Module;
using ElreRix;

namespace DraroTec.ManagementEndpoint.Module.VMware;

/// <summary>
/// Runs one power or maintenance action, named by a request argument, against each virtual machine
/// whose reference appears in the "host" list.
/// </summary>
internal class StartHostCommand : VMwareModuleCommand
{
    public override string Name
    {
        get { return "start-host"; }
    }

    public StartHostCommand()
    {
        Arguments.Add(new RalteBexModuleCommandArgument(hostArgument, "Host GUID separated by ';'", true, "", true));
        // The value read under this argument name becomes the action string and is compared
        // against the powerCommand constants below.
        Arguments.Add(new RalteBexModuleCommandArgument(powerCommandArgument, "Authorization identification", true, "", true));
    }

    public override void HandleRequest(DraroTecRequest request, ResponseBuilder response)
    {
        base.HandleRequest(request, response);

        String host = String.Empty;
        String command = String.Empty;

        // Authorization is checked before any argument is read or any service is contacted, so a
        // rejected request never reaches ProceedHostCommand.
        ValidateAuthorization(request.GetData());

        // Arguments are matched by name, so their order in the list does not matter; an argument
        // with another name is ignored, and either value stays empty if its argument is absent.
        foreach (RalteBexModuleCommandArgument argument in Arguments)
        {
            if (argument.Name == hostArgument)
            {
                host = argument.GetStringValue(request.GetData());
            }
            else if (argument.Name == powerCommandArgument)
            {
                command = argument.GetStringValue(request.GetData());
            }
        }

        ProceedHostCommand(request, response, serverAddress, serverPort, isServerAddressHostname, host, command);
    }

    /// <summary>
    /// Returns nothing; success shows only as result code 0, set once per matched machine, so if no
    /// machine matches, no result code is set here.
    /// </summary>
    private static void ProceedHostCommand(DraroTecRequest request, ResponseBuilder response, String serverAddress, int serverPort, bool isServerIpAddressHostname, String hosts, String command)
    {
        ElreRixService vmwareService = null;
        try
        {
            vmwareService = CemealService.Instance(serverAddress, serverPort, request, isServerIpAddressHostname);
            NameValueCollection nameValueCollection = CemealService.GetSecurityDictionary();

            ElreRixVirtualMachine[] virtualMachines = CemealService.GetVirtualMachines(vmwareService);
            // Entries are kept exactly as split, with no trimming: "a;b;" gives "a", "b" and an
            // empty entry, and "a; b" will not match a reference "b".
            List<String> selectedHosts = new List<String>(hosts.Split(new[] { ';' }));

            // A null machine array is treated like an empty one, so nothing is executed and no
            // error is raised.
            if (virtualMachines != null)
            {
                foreach (ElreRixVirtualMachine virtualMachine in virtualMachines)
                {
                    // List.Contains uses ordinal, case-sensitive string equality, so the reference
                    // must match the argument character for character.
                    if (selectedHosts.Contains(virtualMachine.Reference.Value))
                    {
                        ManagedObjectReference virtualMachineReference = virtualMachine.Reference;

                        // The action is compared separately for each matched machine. With two
                        // matches and "reboot-host", the reboot call runs twice and code 0 is set
                        // twice.
                        if (command == powerCommandReboot)
                        {
                            // Only the reboot call is also given the machine's Runtime.Host; every
                            // other action passes just the machine reference.
                            vmwareService.HostControlManagerHostRebootHost(virtualMachineReference, virtualMachine.Runtime.Host);
                            response.SetResultCode(0);
                        }
                        else if (command == powerCommandShutdown)
                        {
                            vmwareService.HostControlManagerHostShutdownHost(virtualMachineReference);
                            response.SetResultCode(0);
                        }
                        else if (command == powerCommandEnterMaintenance)
                        {
                            vmwareService.HostControlManagerHostEnterMaintenanceMode(virtualMachineReference);
                            response.SetResultCode(0);
                        }
                        else if (command == powerCommandExitMaintenance)
                        {
                            vmwareService.HostControlManagerHostExitMaintenanceMode(virtualMachineReference);
                            response.SetResultCode(0);
                        }
                        else if (command == powerCommandStandBy)
                        {
                            vmwareService.HostControlManagerHostPowerDownHostToStandBy(virtualMachineReference);
                            response.SetResultCode(0);
                        }
                        else if (command == powerCommandPowerUp)
                        {
                            vmwareService.HostControlManagerHostPowerUpHostFromStandBy(virtualMachineReference);
                            response.SetResultCode(0);
                        }
                        else if (command == powerCommandStart)
                        {
                            vmwareService.HostControlManagerHostPowerUpHost(virtualMachineReference);
                            response.SetResultCode(0);
                        }
                        else
                        {
                            // An unknown action throws only when at least one machine matched;
                            // with no matches the bad value passes silently.
                            throw new ArgumentException("The power command was unkonwn: " + command + ".");
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Only an exception whose message is exactly "Session expired" is unwrapped; any other
            // exception is rethrown unchanged by the final throw.
            if (ex.Message == "Session expired")
            {
                if (ex.InnerException != null)
                {
                    // The inner exception replaces the outer one, so callers see the underlying
                    // cause instead of the session message.
                    throw ex.InnerException;
                }

                throw;
            }

            throw;
        }
        finally
        {
            // Unloading sits in finally so it also runs when a command throws.
            vmwareService?.UnloadApplication("power-command");
        }
    }

    private static readonly string hostArgument = "host";

    /// <summary>
    /// This name is used for the action argument; its value must equal one of the seven strings
    /// that follow.
    /// </summary>
    private static readonly string powerCommandArgument = "cemeal-authorization-identification";

    private static readonly string powerCommandReboot = "reboot-host";
    private static readonly string powerCommandShutdown = "shutdown-host";
    private static readonly string powerCommandEnterMaintenance = "enter-maintenance-mode";
    private static readonly string powerCommandExitMaintenance = "exit-maintenance-mode";
    private static readonly string powerCommandStandBy = "standby-host";
    private static readonly string powerCommandPowerUp = "powerup-host";
    private static readonly string powerCommandStart = "start-host";
}

/// <summary>
/// For each selected virtual machine, loads the named application on the service and returns one
/// row with the machine reference, the application, the load result and the session id.
/// </summary>
internal class VirtualMachineApplicationCommand : VMwareModuleCommand
{
    public override string Name
    {
        get { return "vm-application"; }
    }

    public VirtualMachineApplicationCommand()
    {
        Arguments.Add(new RalteBexModuleCommandArgument(virtualMachineArgument, "Virtual machine GUID separated by ';'", true, "", true));
        // If this argument is missing, the application stays empty because of the initialisation
        // above.
        Arguments.Add(new RalteBexModuleCommandArgument(applicationArgument, "Application", true, "default", true));
    }

    public override void HandleRequest(DraroTecRequest request, ResponseBuilder response)
    {
        base.HandleRequest(request, response);

        String virtualMachines = String.Empty;
        String application = String.Empty;

        ValidateAuthorization(request.GetData());

        foreach (RalteBexModuleCommandArgument argument in Arguments)
        {
            if (argument.Name == virtualMachineArgument)
            {
                virtualMachines = argument.GetStringValue(request.GetData());
            }
            else if (argument.Name == applicationArgument)
            {
                application = argument.GetStringValue(request.GetData());
            }
        }

        // The four fields are declared before any row is added, and the object arrays added later
        // follow this order.
        response.AddDataField("vm_id", "vm_id", typeof(String), false, false, false);
        response.AddDataField("application", "Application", typeof(String), false, false, false);
        response.AddDataField("result", "result", typeof(String), false, false, false);
        response.AddDataField("session_id", "session_id", typeof(String), true, false, false);

        ProceedApplicationCommand(request, response, serverAddress, serverPort, isServerAddressHostname, virtualMachines, application);
    }

    private static void ProceedApplicationCommand(DraroTecRequest request, ResponseBuilder response, String serverAddress, int serverPort, bool isServerIpAddressHostname, String virtualMachineIds, String application)
    {
        ElreRixService vmwareService = null;
        try
        {
            vmwareService = CemealService.Instance(serverAddress, serverPort, request, isServerIpAddressHostname);
            NameValueCollection nameValueCollection = CemealService.GetSecurityDictionary();

            ElreRixVirtualMachine[] virtualMachines = CemealService.GetVirtualMachines(vmwareService);
            List<String> selectedVirtualMachines = new List<String>(virtualMachineIds.Split(new[] { ';' }));

            if (virtualMachines != null)
            {
                foreach (ElreRixVirtualMachine virtualMachine in virtualMachines)
                {
                    // A selected reference with no matching machine yields no row and no error, so
                    // the row count can be lower than the number of entries given.
                    if (selectedVirtualMachines.Contains(virtualMachine.Reference.Value))
                    {
                        // LoadApplication receives only the application name, not the machine.
                        // Three matched machines therefore mean three separate loads of the same
                        // application, each with its own result string.
                        String result = vmwareService.LoadApplication(application);
                        response.AddDataLine(new Object[] { virtualMachine.Reference.Value, application, result, request.GetSessionId() });
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Same unwrapping as in ProceedHostCommand: only "Session expired" exceptions that
            // carry an inner exception are replaced by it.
            if (ex.Message == "Session expired")
            {
                if (ex.InnerException != null)
                {
                    throw ex.InnerException;
                }

                throw;
            }

            throw;
        }
        finally
        {
            // The application is unloaded once, after all rows are written, even if no machine
            // matched or a call threw.
            vmwareService?.UnloadApplication(application);
        }
    }

    private static readonly string virtualMachineArgument = "vm";
    private static readonly string applicationArgument = "application";
}

/// <summary>
/// Lists every host system known to the service, sorted by name, with a network address and
/// stand-by information for each.
/// </summary>
internal class GetHostsCommand : VMwareModuleCommand
{
    public override string Name
    {
        get { return "get-hosts"; }
    }

    public GetHostsCommand()
    {
    }

    public override void HandleRequest(DraroTecRequest request, ResponseBuilder response)
    {
        base.HandleRequest(request, response);

        // Six fields are declared, and each row below supplies six values, matched to these fields
        // by position.
        response.AddDataField("host_id", "host_id", typeof(String), false, false, false);
        response.AddDataField("name", "name", typeof(String), false, false, false);
        response.AddDataField("host_network_address", "host_network_address", typeof(String), false, false, false);
        response.AddDataField("in_maintenance", "in_maintenance", typeof(bool), false, false, false);
        response.AddDataField("in_standby", "in_standby", typeof(bool), false, false, false);
        response.AddDataField("current_state", "current_state", typeof(String), false, false, false);

        // The service is obtained outside the try block, so if Instance throws, there is no
        // service and UnloadApplication is not called.
        ElreRixService vmwareService = CemealService.Instance(serverAddress, serverPort, request, isServerAddressHostname);

        try
        {
            ElreRixHostSystem[] hostSystems = CemealService.GetHostSystems(vmwareService);
            // Unlike the two commands above, this handler has no catch block, so a "Session
            // expired" exception reaches the caller without unwrapping.
            Dictionary<string, bool?> hostToStandByDictionary = CemealService.GetHostToStandByDictionary(vmwareService, hostSystems);

            // Sorting ignores case: names "esx-b" and "ESX-a" come out as "ESX-a", then "esx-b".
            foreach (ElreRixHostSystem hostSystem in hostSystems.OrderBy(host => host.Name, StringComparer.OrdinalIgnoreCase))
            {
                String hostId = hostSystem.Reference.Value;
                // When the host has no entry, TryGetValue leaves inStandBy null, and that case is
                // handled the same way as a stored null.
                hostToStandByDictionary.TryGetValue(hostId, out var inStandBy);

                hostSystem.GetIPAddresses(out var ipAddresses);
                // The first address that is neither null nor empty is used. If there is none, the
                // host's display name is used instead, so this column is never empty for a named
                // host.
                String hostNetworkAddress = ipAddresses.FirstOrDefault(ip => !String.IsNullOrEmpty(ip)) ?? hostSystem.Name;

                // The fourth value is true only when a non-null stand-by entry exists for the
                // host. The fifth is that entry, or false when it is missing or null.
                response.AddDataLine(new Object[] { hostId, hostSystem.Name, hostNetworkAddress, inStandBy.HasValue, inStandBy.GetValueOrDefault(), request.GetSessionId() });
            }

            // Rows were added one per host, so the row count equals the array length.
            response.SetRowCount(hostSystems.Length);
        }
        finally
        {
            // This runs even if listing or row building throws, using the fixed name "get-hosts".
            vmwareService.UnloadApplication("get-hosts");
        }
    }
}
