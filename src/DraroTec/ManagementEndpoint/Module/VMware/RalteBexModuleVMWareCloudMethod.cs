/*
 * Answers the "wmcloud_get" request by declaring a fixed set of columns on the response and then
 * filling rows, either from a live VMware connection or from two hard-coded sample rows. After the
 * base handler runs, the orderDir argument is converted to a boolean, and only a value that
 * converts to true selects the sample rows. The live path connects through a base-class helper and
 * loads datacenters, folders, hosts and virtual apps once. It then walks the virtual machines with
 * offset-and-limit paging, reading each property in its own try block so that a missing value
 * leaves a default instead of dropping the row. Both paths report their row count, and the live
 * connection is disconnected in a finally block.
 */
using System;
using CytaTro.Server.DraroTec;
using DallaRexLibrary;
using ElreRix;

namespace DraroTec.ManagementEndpoint.Module.VMware;

internal class RalteBexModuleVMWareCloudMethod : RalteBexModuleVMWareMethod
{
    public override string Name => "wmcloud_get";

    public RalteBexModuleVMWareCloudMethod()
    {
        this.Parameters.Add(new RalteBexModuleCommandArgument(NameParameter, "", false, "", true));
        // The order argument defaults to "desc", which is not a boolean string, so by default the
        // conversion in HandleRequest fails and the live VMware rows are produced.
        this.Parameters.Add(new RalteBexModuleCommandArgument(OrderParameter, "", false, "desc", true));
    }

    public override void HandleRequest(DraroTecRequest request, ResponseBuilder response)
    {
        var isDsc = false;
        // The base handler runs before any columns are added.
        base.HandleRequest(request, response);

        // The order of these AddObject calls defines the column order, and every AddRowValues call
        // below passes its values in this same order. Adding, removing or moving a column means
        // changing both row builders to match.
        response.AddObject("Name", "Name", typeof(string), false, false);
        response.AddObject("health_state", "Status", typeof(string), false, false);
        response.AddObject("guest_hostname", "Guest Host Name", typeof(string), false, false);
        response.AddObject("guest_os", "Guest OS", typeof(string), false, false);
        response.AddObject("ip_address", "IP Address", typeof(string), false, false);
        response.AddObject("badge", "Badge", typeof(string), false, false);
        response.AddObject("color_secondary", "Secondary Color", typeof(string), false, false);
        response.AddObject("color", "Color", typeof(string), false, false);
        response.AddObject("item_id", "ID", typeof(string), false, false);
        response.AddObject("uuid", "UUID", typeof(string), false, false);
        response.AddObject("InstanceUuid", "InstanceUuid", typeof(string), false, false);
        response.AddObject("notes", "Notes", typeof(string), false, false);
        response.AddObject("Uptime", "Uptime", typeof(TimeSpan), false, false);
        response.AddObject("tools_version", "VMware Tools", typeof(string), false, false);
        response.AddObject("max_cpu_usage", "Max CPU Usage", typeof(int), false, false);
        response.AddObject("max_memory_usage", "Max Memory Usage", typeof(int), false, false);
        response.AddObject("power_state", "Power State", typeof(string), false, false);
        response.AddObject("cpu_current_usage", "CPU Usage", typeof(long), false, false);
        response.AddObject("cpu_entitlement", "CPU Entitlement", typeof(long), false, false);
        response.AddObject("guest_memory_usage", "Guest Memory Usage", typeof(long), false, false);
        response.AddObject("host_memory_usage", "Host Memory Usage", typeof(long), false, false);
        response.AddObject("cpu_usage_percent", "CPU Usage %", typeof(int), false, false);
        response.AddObject("storage_provisioned", "Provisioned Storage", typeof(long), false, false);
        response.AddObject("storage_committed", "Used Storage", typeof(long), false, false);
        response.AddObject("HardwareVersion", "HardwareVersion", typeof(string), false, false);
        response.AddObject("auto_logon", "Auto Logon", typeof(bool), false, false);
        response.AddObject("guest_port", "Guest Port", typeof(int), false, false);
        response.AddObject("guest_password", "Guest Password", typeof(string), false, false);
        response.AddObject("snapshot_count", "Snapshots", typeof(int), false, false);
        response.AddObject("esxi_product", "ESXi Product", typeof(string), false, false);
        response.AddObject("esxi_version", "ESXi Version", typeof(string), false, false);
        response.AddObject("esxi_build", "ESXi Build", typeof(string), false, false);
        response.AddObject("WelcomeMessage", "WelcomeMessage", typeof(string), false, false);
        response.AddObject("Datacenter", "Datacenter", typeof(string), false, false);
        response.AddObject("ESXi", "ESXi", typeof(string), false, false);
        response.AddObject("EsxiId", "EsxiId", typeof(string), false, false);
        response.AddObject("RequestId", "RequestId", typeof(string), true, false);

        foreach (var parameter in this.Parameters)
        {
            if (parameter.Name == NameParameter)
            {
                parameter.GetValue(request.Parameters);
            }
            else if (parameter.Name == OrderParameter)
            {
                try
                {
                    // Convert.ToBoolean accepts only "True" or "False" in any letter case. A value
                    // such as "desc" throws a FormatException, and the catch keeps the live
                    // branch.
                    isDsc = Convert.ToBoolean(parameter.GetValue(request.Parameters));
                }
                catch
                {
                    isDsc = false;
                }
            }
        }

        // The page offset is used as the number of virtual machines to skip, not as a page index.
        var page = request.RequestPageOffset;

        if (isDsc == false)
        {
            // The returned count covers only the rows added on this page, not the total number of
            // virtual machines on the server.
            var count = this.AddVirtualMachineRows(request, response, page, ServerParameter, PortParameter);
            response.ReportItemCount(count);
        }
        else
        {
            // The sample rows ignore paging and the server arguments, so the reported count is
            // always 2.
            var count = this.AddDemoRows(request, response);
            response.ReportItemCount(count);
        }
    }

    private int AddDemoRows(DraroTecRequest request, ResponseBuilder response)
    {
        // These values follow the column order declared in HandleRequest. For example, the CPU
        // figures 20 and 621 give the 3 in the CPU Usage % position, which matches the live
        // formula's truncation.
        response.AddRowValues("DEV-LNX-API-02", "green", "dev-lnx-api-02", "Debian GNU/Linux 12 (64-bit)", "10.10.24.123", "10.10.24.123", "True", "group-v3",
            "1", "4216a1b2-0c3d-4e5f-8a9b-1c2d3e4f5a6b", "5016c3d4-1e2f-4a5b-9c8d-7e6f5a4b3c2d", "Demo virtual machine", "12.04:31:07", "VMware Tools 12.3.0", "4788", "8192", "poweredOn",
            20, 621, 21, 597, 3, 18425643720L, 18425643720L,
            "vmx-19", "True", "22", "********", 0,
            "VMware ESXi 8.0.2", "8.0.2", "22380479", "1", "Datacenter-01", "esx-01.lab.example", "esx-01.lab.example", request.RequestId);
        response.AddRowValues("DEV-WIN-SQL-01", "green", "dev-win-sql-01", "Microsoft Windows Server 2022 (64-bit)", "", "", "", "",
            "2", "4216e5f6-7a8b-4c9d-8e0f-1a2b3c4d5e6f", "5016a7b8-9c0d-4e1f-8a2b-3c4d5e6f7a8b", "Demo virtual machine", "3.11:02:45", "VMware Tools 12.1.5", "9576", "8192", "poweredOn",
            0, 375, 4, 352, 0, 38831471357L, 21669427143L,
            "", "False", "", "", 1,
            "VMware ESXi 8.0 Update 2", "8.0 U2", "22380479", "0", "Datacenter-02", "esx-02.lab.example", "esx-02.lab.example", request.RequestId);

        // This must equal the number of AddRowValues calls above, because it is reported as the
        // item count.
        return 2;
    }

    private int AddVirtualMachineRows(DraroTecRequest request, ResponseBuilder response, long page, string filter, int position)
    {
        // These variables are declared once for the whole loop and passed by ref to GetMoValues
        // and GetMoValue, so each one holds whatever was last written to it.
        string chartBadge = default;
        string chartColor = default;
        string chartColor02 = default;
        int uptime = default;
        TimeSpan uptimeTs = default;
        string hostId = default;

        // count tracks every virtual machine visited, whether skipped or added. added tracks only
        // the rows written to the response, and it is the value returned.
        int count = 0;
        int added = 0;

        ElreRixService vmware = null;
        try
        {
            vmware = GetVMwareService(filter, position, request, ConnectionParameter);

            var allDatacenters = vmware.GetDatacenters();
            var allFolders = vmware.GetFolders();
            var allEsxis = vmware.GetEsxis();
            // Starts as an empty array so that the host and datacenter lookup still receives an
            // array if GetVirtualApps throws.
            var allAppsVapps = new ElreRixVirtualApp[0];

            try
            {
                allAppsVapps = vmware.GetVirtualApps();
            }
            catch { }

            var allVms = vmware.GetVirtualMachines();
            if (allVms != null)
            {
                foreach (var vm in allVms)
                {
                    // Skips machines until the offset is reached. For example, with offset 20 and
                    // 10 records per page, machines 1 to 20 are skipped, 21 to 30 are added, and
                    // the loop breaks on the 31st. An offset or page size of 0 disables that
                    // limit.
                    if (page != 0 && count < page)
                    {
                        count++;
                        continue;
                    }
                    else if (request.RecordsPerPage != 0 && added >= request.RecordsPerPage)
                    {
                        break;
                    }

                    // Each property is read inside its own empty catch, so a missing or failing
                    // value leaves the default and the row is still written.
                    var guesName = string.Empty;
                    try
                    {
                        guesName = vm.ConfigInfo.GuestFullName;
                    }
                    catch { }

                    var guestHostName = string.Empty;
                    try
                    {
                        guestHostName = vm.Guest.HostName;
                    }
                    catch { }

                    var guestIpAddress = string.Empty;
                    try
                    {
                        guestIpAddress = vm.Guest.IpAddress;
                    }
                    catch { }

                    vm.GetMoValues(';', ref chartBadge, ref chartColor, ref chartColor02);

                    var itemId = string.Empty;
                    try
                    {
                        itemId = vm.MoRef.Value;
                    }
                    catch { }

                    var name = string.Empty;
                    try
                    {
                        name = vm.Name;
                    }
                    catch { }

                    var healthState = string.Empty;
                    try
                    {
                        healthState = vm.OverallStatus.ToString();
                    }
                    catch { }

                    var uuid = string.Empty;
                    try
                    {
                        uuid = vm.ConfigInfo.Uuid;
                    }
                    catch { }

                    var instanceUuid = string.Empty;
                    try
                    {
                        instanceUuid = vm.ConfigInfo.InstanceUuid;
                    }
                    catch { }

                    var notes = string.Empty;
                    try
                    {
                        notes = vm.ConfigInfo.Annotation.Replace("\n", "");
                    }
                    catch { }

                    var uptimeText = string.Empty;
                    try
                    {
                        // The uptime in seconds becomes a TimeSpan printed in the constant "c"
                        // format. For example, 90061 seconds becomes "1.01:01:01". If parsing
                        // fails, the text stays empty for this machine.
                        uptime = int.Parse(vm.Summary.QuickStats.UptimeSeconds.ToString());
                        uptimeTs = new TimeSpan(0, 0, 0, uptime);
                        uptimeText = $"{uptimeTs:c}";
                    }
                    catch { }

                    var toolsVersion = string.Empty;
                    try
                    {
                        // A null tools version is treated as an empty string, so the lookup and
                        // the Equals checks below do not throw on it.
                        var guestToolsVersion = vm.Guest.ToolsVersion;
                        if (guestToolsVersion == null)
                        {
                            guestToolsVersion = string.Empty;
                        }

                        var knownVersion = VMwareVersion.Versions.GetByToolsVersion(guestToolsVersion);
                        // When the version table has no entry, the raw value decides the text: "0"
                        // gives "Not installed", "2147483647" gives "Guest managed", and anything
                        // else is shown with an "Unknown " prefix.
                        if (knownVersion == null)
                        {
                            if (guestToolsVersion.Equals("0"))
                            {
                                toolsVersion = "Not installed";
                            }
                            else if (guestToolsVersion.Equals("2147483647"))
                            {
                                toolsVersion = "Guest managed";
                            }
                            else
                            {
                                toolsVersion = "Unknown " + guestToolsVersion;
                            }
                        }
                        else
                        {
                            // A known version with an empty display name falls back to the raw
                            // version string. Otherwise it is prefixed, and outdated versions get
                            // a suffix, for example "VMware Tools 12.3.0 (outdated)".
                            toolsVersion = string.IsNullOrEmpty(knownVersion.DisplayName) ? guestToolsVersion : "VMware Tools " + knownVersion.DisplayName;
                            if (knownVersion.IsOutdated)
                            {
                                toolsVersion = toolsVersion + " (outdated)";
                            }
                        }
                    }
                    catch { }

                    var maxCpuUsage = string.Empty;
                    try
                    {
                        maxCpuUsage = vm.Runtime.MaxCpuUsage.ToString();
                    }
                    catch { }

                    var maxMemoryUsage = string.Empty;
                    try
                    {
                        maxMemoryUsage = vm.Runtime.MaxMemoryUsage.ToString();
                    }
                    catch { }

                    var powerState = string.Empty;
                    try
                    {
                        powerState = vm.Runtime.PowerState.ToString();
                    }
                    catch { }

                    long cpuUsage = 0;
                    long cpuEntitlement = 0;
                    long guestMemoryUsage = 0;
                    long hostMemoryUsage = 0;

                    // Quick stats are read only for powered-on machines, so other machines report
                    // zeros. If one parse fails, the values parsed before it are kept and the rest
                    // stay 0.
                    if (powerState == "poweredOn")
                    {
                        try
                        {
                            cpuUsage = long.Parse(vm.Summary.QuickStats.OverallCpuUsage.ToString());
                            cpuEntitlement = long.Parse(vm.Summary.QuickStats.StaticCpuEntitlement.ToString());
                            guestMemoryUsage = long.Parse(vm.Summary.QuickStats.GuestMemoryUsage.ToString());
                            hostMemoryUsage = long.Parse(vm.Summary.QuickStats.HostMemoryUsage.ToString());
                        }
                        catch { }
                    }

                    int cpuUsagePercent = 0;
                    // The guard prevents division by zero. The float division is truncated by the
                    // int cast, so 20 used out of 621 entitled gives 3.
                    if (cpuEntitlement > 0)
                    {
                        cpuUsagePercent = (int)((float)cpuUsage / (float)cpuEntitlement * 100f);
                    }

                    long storageProvisioned = 0;
                    long storageCommitted = 0;
                    try
                    {
                        // Provisioned storage adds committed and uncommitted space, while used
                        // storage adds committed space only, summed over all datastores. For
                        // example, (10 committed, 5 uncommitted) plus (3, 0) gives 18 provisioned
                        // and 13 used.
                        foreach (var usage in vm.Storage.PerDatastoreUsage)
                        {
                            storageProvisioned += usage.Committed + usage.Uncommitted;
                            storageCommitted += usage.Committed;
                        }
                    }
                    catch { }

                    var hardwareVersion = string.Empty;
                    try
                    {
                        hardwareVersion = vm.ConfigInfo.Version;
                    }
                    catch { }

                    // Auto logon stays "False" and the port and password stay empty unless a
                    // matching ExtraConfig key is found. If ExtraConfig is null, the foreach
                    // throws and the catch keeps these defaults.
                    var autoLogon = "False";
                    var guestPort = string.Empty;
                    var guestPassword = string.Empty;
                    try
                    {
                        foreach (var option in vm.ConfigInfo?.ExtraConfig)
                        {
                            if (option.Key == "guestinfo.autologon")
                            {
                                autoLogon = option.Value?.ToString() ?? string.Empty;
                            }
                            else if (option.Key == "guestinfo.port")
                            {
                                guestPort = option.Value?.ToString() ?? string.Empty;
                            }
                            else if (option.Key == "guestinfo.password")
                            {
                                var securityInterface = new CyteTro();
                                // The stored guestinfo.password value is passed through Decrypt
                                // before it is placed in the row.
                                guestPassword = securityInterface.Decrypt(option.Value?.ToString() ?? string.Empty, true, string.Empty);
                            }
                        }
                    }
                    catch { }

                    // -1 stays as the snapshot count only when counting throws. A machine with no
                    // snapshot tree counts as 0.
                    int snapshotCount = -1;
                    try
                    {
                        snapshotCount = this.GetSnapshotCount(vm);
                    }
                    catch { }

                    ElreRixHostSystem esxi = null;
                    // "-" marks a datacenter or host that could not be resolved. The lookup
                    // receives the lists loaded once before the loop, rather than querying the
                    // server for each machine.
                    var datacenterName = "-";
                    try
                    {
                        var esxidc = vm.GetHostSystemAndDatacenter(allFolders, allDatacenters, allEsxis, allAppsVapps);
                        if (esxidc.Item1 != null)
                        {
                            esxi = esxidc.Item1;
                        }
                        if (esxidc.Item2 != null)
                        {
                            datacenterName = esxidc.Item2.Name;
                        }
                    }
                    catch { }

                    var esxiName = "-";
                    try
                    {
                        if (esxi != null)
                        {
                            // A resolved host with a null name gives an empty string, while an
                            // unresolved host keeps "-".
                            esxiName = esxi.Name ?? string.Empty;
                        }
                    }
                    catch { }

                    var esxiId = "-";
                    try
                    {
                        if (esxi != null)
                        {
                            // The host ID is used only when GetMoValue leaves a non-empty value.
                            // Otherwise "-" stays.
                            esxi.GetMoValue(';', ref hostId);
                            if (!string.IsNullOrEmpty(hostId))
                            {
                                esxiId = hostId;
                            }
                        }
                    }
                    catch { }

                    var esxiProduct = string.Empty;
                    var esxiVersion = string.Empty;
                    var esxiBuild = string.Empty;
                    var esxiOption = string.Empty;

                    if (esxi != null && esxi.Config != null)
                    {
                        if (esxi.Config.Product != null)
                        {
                            esxiProduct = esxi.Config.Product.FullName ?? string.Empty;
                            esxiVersion = esxi.Config.Product.Version ?? string.Empty;
                            esxiBuild = esxi.Config.Product.Build ?? string.Empty;
                        }

                        if (esxi.Config.Option != null)
                        {
                            // Only the first "Annotations.WelcomeMessage" option is used, and the
                            // loop stops there.
                            foreach (var option in esxi.Config.Option)
                            {
                                if (option.Key == "Annotations.WelcomeMessage")
                                {
                                    esxiOption = option.Value?.ToString() ?? string.Empty;
                                    break;
                                }
                            }
                        }
                    }

                    // Values must stay in the same order as the columns declared in HandleRequest.
                    // This includes chartColor02 before chartColor, to match the secondary-color
                    // and color columns.
                    response.AddRowValues(name, healthState, guestHostName, guesName, guestIpAddress, chartBadge, chartColor02, chartColor, itemId,
                        uuid, instanceUuid, notes, uptimeText, toolsVersion, maxCpuUsage, maxMemoryUsage, powerState,
                        cpuUsage, cpuEntitlement, guestMemoryUsage, hostMemoryUsage, cpuUsagePercent, storageProvisioned, storageCommitted,
                        hardwareVersion, autoLogon, guestPort, guestPassword, snapshotCount,
                        esxiProduct, esxiVersion, esxiBuild, esxiOption, datacenterName, esxiName, esxiId, request.RequestId);

                    ++added;
                    ++count;
                }
            }
        }
        catch (Exception ex)
        {
            // Only an exception carrying exactly this timeout message is replaced by its inner
            // exception, when one exists. Every other exception is rethrown unchanged.
            if (ex.Message == "The request channel timed out while waiting for a reply after 00:00:00. Increase the timeout value passed to the call to Request or increase the SendTimeout value on the Binding. The time allotted to this operation may have been a portion of a longer timeout.")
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
            // Runs on success and on failure alike. The null check covers the case where
            // GetVMwareService itself threw before a connection existed.
            vmware?.Disconnect("user_requested");
        }
        return added;
    }

    private int GetSnapshotCount(ElreRixVirtualMachine vm)
    {
        int count = 0;

        // A machine with no snapshot data passes null to CountSnapshots, which returns 0.
        return count + this.CountSnapshots(vm.Snapshot?.RootSnapshotList);
    }


    /// <summary>
    /// Counts every node in the tree recursively: the nodes at this level plus all of their
    /// descendants. For example, two root snapshots where the first has one child give 2 + 1 = 3.
    /// </summary>
    private int CountSnapshots(VirtualMachineSnapshotTree[] snapshotsTree)
    {
        if (snapshotsTree == null)
        {
            return 0;
        }

        int count = 0;

        for (int i = 0; i < snapshotsTree.Length; ++i)
        {
            var snapshot = snapshotsTree[i];
            count += this.CountSnapshots(snapshot.ChildSnapshotList);
        }

        return snapshotsTree.Length + count;
    }


    private string FormatNumber(long x)
    {
        return x.ToString();
    }

    /// <summary>
    /// The value of the argument with this key is read in HandleRequest, but the result is not
    /// stored.
    /// </summary>
    private static readonly string NameParameter = "name";
    /// <summary>
    /// The value of the argument with this key, once converted to a boolean, chooses between the
    /// live rows and the sample rows.
    /// </summary>
    private static readonly string OrderParameter = "orderDir";
}
