/*
 * Exposes three request handlers that work on virtual machines through a VMware connection: one
 * reads each selected machine's operating system, one runs a power or guest action on each
 * selected machine, and one reads a named custom attribute per machine. Each handler runs
 * base.HandleRequest first, then copies request.SecurityInformation into secopt and reads its
 * arguments from it. It then passes the connection values vct, vctp and vcdefcon to a static
 * worker. Each worker connects with txcon, lists all virtual machines, and keeps those whose id
 * appears in the semicolon-separated Target argument. They share one error rule that unwraps a
 * specific listing failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RoyalCommon.Server.DraroTec;
using DraroTec.ManagementEndpoint.Module;

namespace DraroTec.ManagementEndpoint.ModuleVMware;

#region VMware.MachineInformation

/// <summary>
/// Produces one row per selected machine with that machine's operating system value, as returned by
/// GetVirtualMachineOs for the given cluster information.
/// </summary>
internal class MachineInformation : RalteBexModule
{
    public override string Name => "VMware.MachineInformation";

    /// <summary>
    /// Registers the arguments that HandleRequest later looks up by name, so each name here must
    /// equal one of the constants at the end of the class.
    /// </summary>
    public MachineInformation()
    {
        _arguments.Add(new RalteBexModuleCommandArgument(ARG_TARGET, "", true, "", true));
        _arguments.Add(new RalteBexModuleCommandArgument(ARG_CLUSTERINFO, "ClusterInfo.", true, "", true));
    }

    override public void HandleRequest(DraroTecRequest request, ResponseBuilder response)
    {
        // Runs before vct, vctp and vcdefcon are read further down, so anything the base call
        // prepares for the connection is in place before GetMachineInformation gets those values.
        base.HandleRequest(request, response);
        string target = String.Empty;
        string clusterInfo = String.Empty;
        secopt = request.SecurityInformation;
        // An argument whose name matches neither constant is ignored, and a variable keeps
        // String.Empty if its argument is not in the list.
        foreach (var element in _arguments)
        {
            if (element.Name == ARG_TARGET)
            {
                target = element.GetArgumentFromRequest(request.SecurityInformation);
            }
            else if (element.Name == ARG_CLUSTERINFO)
            {
                clusterInfo = element.GetArgumentFromRequest(request.SecurityInformation);
            }
        }
        // These columns must match the order of the values that AddRow supplies: MachineId, Value,
        // SessionId.
        response.AddData("MachineId", "MachineId", typeof(string), false, false);
        response.AddData("Value", "Value", typeof(string), false, false);
        response.AddData("SessionId", "SessionId", typeof(string), true, false);
        GetMachineInformation(request, response, vct, vctp, vcdefcon, target, clusterInfo);
    }

    private static void GetMachineInformation(DraroTecRequest request, ResponseBuilder response, string vct, int vctp, bool vcdefcon, string target, string clusterInfo)
    {
        // Fails before any connection is opened, so no VMware call is made for a request that has
        // nowhere to write rows.
        if (response is null)
        {
            throw new Exception("Response is null.");
        }
        try
        {
            var vmware_svc = txcon(vct, vctp, request, vcdefcon);
            var machines = vmware_svc.GetAllVirtualMachines();
            // StandardOptions.None keeps empty entries, so "a;;b" becomes three ids including an
            // empty one. Matching below is exact and case-sensitive, so "VM-1" does not select a
            // machine whose id is "vm-1".
            List<string> targetIds = target.Split(';', StringSplitOptions.None).ToList();
            if (machines != null)
            {
                foreach (var machine in machines)
                {
                    // The loop runs over the machines and not over targetIds, so an id listed
                    // twice still yields one row, and an id with no matching machine yields
                    // nothing and no error.
                    if (targetIds.Contains(machine.MachineId.Value))
                    {
                        var value = vmware_svc.GetVirtualMachineOs(machine.MachineId, clusterInfo);
                        response.AddRow(new object[] { machine.MachineId.Value, value, request.SessionId });
                    }
                }
            }
            // Only reached when every lookup succeeded; any exception skips the completion log.
            Logging.CreateLogging(vmware_svc, "COMPLETION: VMware listing information requested");
        }
        catch (Exception ex)
        {
            // Only a failure with exactly this message is unwrapped to its inner exception, so the
            // caller sees the underlying cause. Any other exception, or this one without an inner
            // exception, is rethrown unchanged.
            if (ex.Message == "Machine details cannot be listed.")
            {
                if (ex.InnerException is not null)
                {
                    throw ex.InnerException;
                }
                else throw;
            }
            else throw;
        }
    }

    /// <summary>
    /// Static readonly fields are initialized before any constructor runs, so the constructor can
    /// use them even though they are declared last.
    /// </summary>
    private static readonly string ARG_TARGET = "Target";
    private static readonly string ARG_CLUSTERINFO = "ClusterInfo";
}

#endregion

#region VMware.MachineAction

/// <summary>
/// Applies one named action to every selected machine and sets result code 0 after each one. It
/// adds no data columns and no rows.
/// </summary>
internal class MachineAction : RalteBexModule
{
    public override string Name => "VMware.MachineAction";

    public MachineAction()
    {
        _arguments.Add(new RalteBexModuleCommandArgument(ARG_TARGET, "Semicolon separated list of machine ids.", true, "", true));
        _arguments.Add(new RalteBexModuleCommandArgument(ARG_ACTION, "Action to execute.", true, "", true));
    }

    override public void HandleRequest(DraroTecRequest request, ResponseBuilder response)
    {
        base.HandleRequest(request, response);
        string target = String.Empty;
        string action = String.Empty;
        secopt = request.SecurityInformation;
        foreach (var element in _arguments)
        {
            if (element.Name == ARG_TARGET)
            {
                target = element.GetArgumentFromRequest(request.SecurityInformation);
            }
            else if (element.Name == ARG_ACTION)
            {
                action = element.GetArgumentFromRequest(request.SecurityInformation);
            }
        }
        // Unlike the other two handlers, no columns are declared before the worker runs.
        ExecuteMachineAction(request, response, vct, vctp, vcdefcon, target, action);
    }

    private static void ExecuteMachineAction(DraroTecRequest request, ResponseBuilder response, string vct, int vctp, bool vcdefcon, string target, string action)
    {
        try
        {
            var vmware_svc = txcon(vct, vctp, request, vcdefcon);
            var machines = vmware_svc.GetAllVirtualMachines();
            // Uses the same splitting and exact-match rule as the other workers. Machines are
            // acted on one at a time in listing order, so if one call throws, the machines before
            // it have already received the action.
            List<string> targetIds = target.Split(';', StringSplitOptions.None).ToList();
            if (machines != null)
            {
                foreach (var machine in machines)
                {
                    if (targetIds.Contains(machine.MachineId.Value))
                    {
                        var id = machine.MachineId;
                        // The action is compared only when a machine matches, so an unknown action
                        // with no matching machine ends without an error. Comparison is exact:
                        // "poweron" reaches the final else.
                        if (action == ACTION_POWERON)
                        {
                            // PowerOn is the only action that also passes the host that the
                            // machine's runtime reports.
                            vmware_svc.PowerOnVirtualMachine(id, machine.Runtime.Host);
                            response.SetCode(0);
                        }
                        else if (action == ACTION_POWEROFF)
                        {
                            vmware_svc.PowerOffVirtualMachine(id);
                            response.SetCode(0);
                        }
                        else if (action == ACTION_SUSPEND)
                        {
                            vmware_svc.SuspendVirtualMachine(id);
                            response.SetCode(0);
                        }
                        else if (action == ACTION_RESET)
                        {
                            vmware_svc.ResetVirtualMachine(id);
                            response.SetCode(0);
                        }
                        else if (action == ACTION_SHUTDOWN)
                        {
                            vmware_svc.ShutdownVirtualMachine(id);
                            response.SetCode(0);
                        }
                        else if (action == ACTION_REBOOT)
                        {
                            vmware_svc.RebootVirtualMachine(id);
                            response.SetCode(0);
                        }
                        else if (action == ACTION_STANDBY)
                        {
                            vmware_svc.StandbyVirtualMachine(id);
                            response.SetCode(0);
                        }
                        else
                        {
                            // This message differs from the one the catch block unwraps, so it
                            // reaches the caller unchanged.
                            throw new Exception("Unknown action '" + action + "'.");
                        }
                    }
                }
            }
            Logging.CreateLogging(vmware_svc, "COMPLETION: VMware machine action executed");
        }
        catch (Exception ex)
        {
            if (ex.Message == "Machine details cannot be listed.")
            {
                if (ex.InnerException is not null)
                {
                    throw ex.InnerException;
                }
                else throw;
            }
            else throw;
        }
    }

    private static readonly string ARG_TARGET = "Target";
    private static readonly string ARG_ACTION = "Action";
    private static readonly string ACTION_POWERON = "PowerOn";
    private static readonly string ACTION_POWEROFF = "PowerOff";
    private static readonly string ACTION_SUSPEND = "Suspend";
    private static readonly string ACTION_RESET = "Reset";
    private static readonly string ACTION_SHUTDOWN = "Shutdown";
    private static readonly string ACTION_REBOOT = "Reboot";
    private static readonly string ACTION_STANDBY = "Standby";
}

#endregion

#region VMware.MachineExtraPropertiesInformation

/// <summary>
/// Produces one row per selected machine holding the requested property name and the value
/// GetCustomAttributeValue returns for it.
/// </summary>
internal class MachineExtraPropertiesInformation : RalteBexModule
{
    public override string Name => "VMware.MachineExtraPropertiesInformation";

    public MachineExtraPropertiesInformation()
    {
        _arguments.Add(new RalteBexModuleCommandArgument(ARG_TARGET, "", true, "", true));
        // Besides the name and description, this registration passes "Notes" where the other
        // registrations pass an empty string.
        _arguments.Add(new RalteBexModuleCommandArgument(ARG_PROPERTY, "Name of the extra property.", true, "Notes", true));
    }

    override public void HandleRequest(DraroTecRequest request, ResponseBuilder response)
    {
        base.HandleRequest(request, response);
        string target = String.Empty;
        string extraProperty = String.Empty;
        secopt = request.SecurityInformation;
        foreach (var element in _arguments)
        {
            if (element.Name == ARG_TARGET)
            {
                target = element.GetArgumentFromRequest(request.SecurityInformation);
            }
            else if (element.Name == ARG_PROPERTY)
            {
                extraProperty = element.GetArgumentFromRequest(request.SecurityInformation);
            }
        }
        response.AddData("MachineId", "MachineId", typeof(string), false, false);
        response.AddData("PropertyName", "Property Name", typeof(string), false, false);
        response.AddData("Value", "Value", typeof(string), false, false);
        response.AddData("SessionId", "SessionId", typeof(string), true, false);
        // Four columns are declared to line up with the four values in each AddRow call:
        // MachineId, PropertyName, Value, SessionId.
        GetMachineExtraProps(request, response, vct, vctp, vcdefcon, target, extraProperty);
    }

    private static void GetMachineExtraProps(DraroTecRequest request, ResponseBuilder response, string vct, int vctp, bool vcdefcon, string target, string extraProperty)
    {
        try
        {
            var vmware_svc = txcon(vct, vctp, request, vcdefcon);
            var machines = vmware_svc.GetAllVirtualMachines();
            List<string> targetIds = target.Split(';', StringSplitOptions.None).ToList();
            if (machines != null)
            {
                foreach (var machine in machines)
                {
                    if (targetIds.Contains(machine.MachineId.Value))
                    {
                        // The lookup is given the machine and the property name, and runs once for
                        // every machine that matches.
                        string value = vmware_svc.GetCustomAttributeValue(machine.MachineId, extraProperty);
                        // The property name is repeated in every row, so rows for several machines
                        // can be told apart only by MachineId.
                        response.AddRow(new object[] { machine.MachineId.Value, extraProperty, value, request.SessionId });
                    }
                }
            }
            // Here the log message is the property name itself, not a fixed completion text as in
            // the other two workers.
            Logging.CreateLogging(vmware_svc, extraProperty);
        }
        catch (Exception ex)
        {
            // Same unwrapping rule as the other workers: only this exact message with an inner
            // exception is replaced by that inner exception.
            if (ex.Message == "Machine details cannot be listed.")
            {
                if (ex.InnerException is not null)
                {
                    throw ex.InnerException;
                }
                else throw;
            }
            else throw;
        }
    }

    private static readonly string ARG_TARGET = "Target";
    private static readonly string ARG_PROPERTY = "Property";
}

#endregion
