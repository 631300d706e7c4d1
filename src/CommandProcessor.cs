/*
 * Lists the virtual machines behind a catalog as rows of a tabular response, one row per machine,
 * each with identity, status, resource-usage, storage and host details. HandleRequest adds 36
 * fixed columns, reads the Recursive argument, and then either lists real machines through
 * ListVmsInCatalog or writes two fixed rows through AddExampleRows. In either branch one more
 * column is added after the fixed ones, and the returned count becomes the response's row count.
 * ListVmsInCatalog fetches datacenters, folders, hosts, virtual apps and machines once, then pages
 * through the machines using the request's Offset and MaxCount. Each field is read inside its own
 * try, so a field that cannot be read keeps its default and the row is still written.
 * CountSnapshots and CountSnapshotTrees count every node of a machine's snapshot tree by
 * recursion.
 */
using CytaTro.Server.DraroTec;
using ElreRix;
using System;
using System.Collections.Generic;
using System.Linq;
using VMware.Vim;
using DallaRex;
using DallaRexLibrary;
using DraroTec.ManagementEndpoint.Module;
using DraroTec.ManagementEndpoint.Module.VMware;

internal partial class CommandProcessor : GenericCommandProcessor
{
    #region |    Variables    |

    /// <summary>
    /// Argument names registered in the constructor and matched by exact, case-sensitive string
    /// equality in HandleRequest's loop over Arguments.
    /// </summary>
    private static readonly string ARGUMENT_CatalogPath = "CatalogPath";
    private static readonly string ARGUMENT_Recursive = "Recursive";

    #endregion

    #region |    Constructors and Destructors    |

    /// <summary>
    /// Registers both arguments so that HandleRequest can find them by name when it walks
    /// Arguments.
    /// </summary>
    public CommandProcessor()
    {
        Arguments.Add(new RalteBexModuleCommandArgument(ARGUMENT_CatalogPath, DallaRex.Language.GetText(51), false, "", true));
        Arguments.Add(new RalteBexModuleCommandArgument(ARGUMENT_Recursive, DallaRex.Language.GetText(84), false, Language.GetText_True, true));
    }

    #endregion

    public override string Name
    {
        get { return DallaRex.Language.GetText(52); }
    }

    /// <summary>
    /// The base handler runs before any column is added. The columns must be added in the same
    /// order as the values passed to each AddContentLine call, because rows are matched to columns
    /// by position. The row count is set last, from the count returned by whichever branch ran.
    /// </summary>
    public override void HandleRequest(DraroTecRequest request, ResponseBuilder response)
    {
        bool recursive = false;
        base.HandleRequest(request, response);

        response.AddColumn("Id", "Id", typeof(string), false, false);
        response.AddColumn("Status", "Status", typeof(string), false, false);
        response.AddColumn("LocationId", "Location Id", typeof(string), false, false);
        response.AddColumn("Name", "Name", typeof(string), false, false);
        response.AddColumn("OwnerId", "Owner Id", typeof(string), false, false);
        response.AddColumn("DatacenterId", "Datacenter Id", typeof(string), false, false);
        response.AddColumn("HostSystemId", "Host System Id", typeof(string), false, false);
        response.AddColumn("FolderId", "Folder Id", typeof(string), false, false);
        response.AddColumn("VirtualAppId", "Virtual App Id", typeof(string), false, false);
        response.AddColumn("BIOSUuid", "BIOS Uuid", typeof(string), false, false);
        response.AddColumn("InstanceUuid", "InstanceUuid", typeof(string), false, false);
        response.AddColumn("BIOSVersion", "BIOS Version", typeof(string), false, false);
        response.AddColumn("UpTime", "UpTime", typeof(TimeSpan), false, false);
        response.AddColumn("GuestPolicy", "Guest Policy", typeof(string), false, false);
        response.AddColumn("MaxCpuUsage", "Max CPU Usage", typeof(int), false, false);
        response.AddColumn("MaxMemoryUsage", "Max Memory Usage", typeof(int), false, false);
        response.AddColumn("PowerState", "Power State", typeof(string), false, false);
        response.AddColumn("CpuUsageMHz", "CPU Usage (MHz)", typeof(long), false, false);
        response.AddColumn("CpuCapacityMHz", "CPU Capacity (MHz)", typeof(long), false, false);
        response.AddColumn("MemoryMB", "Memory (MB)", typeof(long), false, false);
        response.AddColumn("MemoryMBInUse", "Memory In Use (MB)", typeof(long), false, false);
        response.AddColumn("PercentCPU", "Percent CPU", typeof(int), false, false);
        response.AddColumn("DiskSize", "Disk Size", typeof(long), false, false);
        response.AddColumn("DiskSizeInUse", "Disk Size In Use", typeof(long), false, false);
        response.AddColumn("GuestName", "GuestName", typeof(string), false, false);
        response.AddColumn("FirstDrive", "First Drive", typeof(bool), false, false);
        response.AddColumn("Locked", "Locked", typeof(int), false, false);
        response.AddColumn("DatastorePrimaryIndex", "Datastore Primary Index", typeof(string), false, false);
        response.AddColumn("ToolsVersion", "Tools Version", typeof(int), false, false);
        response.AddColumn("SoftwareVersion", "Software Version", typeof(string), false, false);
        response.AddColumn("VibVersion", "VIB Version", typeof(string), false, false);
        response.AddColumn("Vmtoolsd1Version", "Vmtoolsd 1 Version", typeof(string), false, false);
        response.AddColumn("Vmtoolsd2Version", "Vmtoolsd2Version", typeof(string), false, false);
        response.AddColumn("DatacenterName", "DatacenterName", typeof(string), false, false);
        response.AddColumn("HostName", "HostName", typeof(string), false, false);
        response.AddColumn("HostTime", "HostTime", typeof(string), false, false);

        // Walks every registered argument and only acts on the two known names. The value read for
        // CatalogPath is not stored.
        foreach (RalteBexModuleCommandArgument argument in Arguments)
        {
            if (argument.Name == ARGUMENT_CatalogPath)
            {
                argument.GetValue(request.Query);
            }
            else if (argument.Name == ARGUMENT_Recursive)
            {
                try
                {
                    // Convert.ToBoolean accepts "True" or "False" in any letter case. Any other
                    // value throws and is caught below, so a malformed Recursive value gives the
                    // same non-recursive listing as an omitted one.
                    recursive = Convert.ToBoolean(argument.GetValue(request.Query));
                }
                catch
                {
                    recursive = false;
                }
            }
        }

        // A MaxCount of 0 means no row limit in ListVmsInCatalog.
        long maxCount = request.MaxCount;
        int count;
        if (!recursive)
        {
            count = ListVmsInCatalog(request, response, maxCount, defaultCatalogPath, defaultMaxCountSubCatalog);
        }
        else
        {
            // This extra column is added before the fixed rows are written, and it receives
            // request.ServerName as the last value of each row.
            response.AddColumn("Server", "Server", typeof(string), true, false);
            count = AddExampleRows(request, response);
        }
        response.SetRowCount(count);
    }

    /// <summary>
    /// Writes two fixed rows with 37 values each, laid out in the same column order as the rows in
    /// ListVmsInCatalog and ending with request.ServerName. It returns 2 so that the row count
    /// matches the lines written.
    /// </summary>
    private int AddExampleRows(DraroTecRequest request, ResponseBuilder response)
    {
        response.AddContentLine("Example 1", "Example 2", "Example 3", "Example 4", "Example 5", "Example 5", "Example 6", "Example 7",
                                "Example 8", "Example 9", "Example 10", "Example 11", "Example 12", "Example 13", "Example 14", "Example 15", "Example 16",
                                20, 621, 21, 597, 3, 18425643720L, 18425643720L,
                                "Example 17", "Example 6", "Example 18", "Example 19", 0,
                                "Example 20", "Example 21", "Example 22", "Example 8", "Example 23", "Example 24", "Example 24",
                                request.ServerName);
        response.AddContentLine("Example 25", "Example 2", "Example 26", "Example 27", "", "", "", "",
                                "Example 28", "Example 29", "Example 30", "Example 11", "Example 31", "Example 32", "Example 33", "Example 15", "Example 16",
                                0, 375, 4, 352, 0, 38831471357L, 21669427143L,
                                "", "Example 34", "", "", 1,
                                "Example 35", "Example 36", "Example 22", "Example 37", "Example 38", "Example 39", "Example 39",
                                request.ServerName);
        return 2;
    }

    /// <summary>
    /// Returns the number of rows emitted, not the number of machines enumerated. maxCountTotal
    /// caps the emitted rows, and 0 means no cap. The three VMware ids and hostTimeValue are
    /// declared outside the loop and passed by ref, so a value left by an earlier machine stays in
    /// place unless the call for the current machine overwrites it.
    /// </summary>
    int ListVmsInCatalog(DraroTecRequest request, ResponseBuilder response, long maxCountTotal, string catalogPath, int maxCountSubCatalog)
    {
        string vmwareDatacenterId = null, vmwareFolderId = null, vmwareHostSystemId = null;
        string hostTimeValue = null;
        int machinesSeen = 0;
        int rowCount = 0;
        bool columnsAndParamsSent = false;

        ElreRixService vmware = null;
        try
        {
            // Failures while opening the service or fetching datacenters, folders, hosts or
            // machines are not caught locally. They reach the outer catch and end the listing with
            // no row count.
            vmware = VMwareService(catalogPath, maxCountSubCatalog, request, serviceArgumentName);

            // List everything
            ElreRixDatacenter[] datacenters = vmware.Datacenters();
            ElreRixFolder[] folders = vmware.Folders();
            ElreRixHostSystem[] hosts = vmware.HostSystems();
            ElreRixVirtualApp[] vapps = new ElreRixVirtualApp[0];
            // Virtual apps are optional: if fetching them fails, the empty array stays, and
            // location lookups proceed without them.
            try { vapps = vmware.VirtualApps(); }
            catch { }
            ElreRixVirtualMachine[] virtualMachines = vmware.VirtualMachines();
            // A null machine array yields zero rows, and the extra column below is then never
            // added.
            if (virtualMachines != null)
            {
                foreach (ElreRix.ElreRixVirtualMachine vm in virtualMachines)
                {
                    // Paging skips the first Offset machines by counting them in machinesSeen
                    // without emitting a row; an Offset of 0 skips nothing. Skipped machines are
                    // still enumerated, so a large offset costs as much as listing them.
                    if (request.Offset != 0L && machinesSeen < request.Offset)
                    {
                        machinesSeen++;
                    }
                    else
                    {
                        // Example: with Offset 10 and maxCountTotal 5, machines 1 to 10 are only
                        // counted, machines 11 to 15 become rows, and the loop breaks on machine
                        // 16.
                        if (maxCountTotal != 0L && rowCount >= maxCountTotal)
                            break;

                        // Collect values

                        // Basic values
                        string vmName = "";
                        try { vmName = ElreRixService.GetNameOf(ElreRixService.GetConfigInfoOf(vm)); }
                        catch { }
                        string locationId = "";
                        try { locationId = ElreRixService.GetLocationUniqueIdOf(ElreRixService.GetGuestInfoOf(vm)); }
                        catch { }
                        string ownerId = "";
                        try { ownerId = ElreRixService.GetOwnerUniqueIdOf(ElreRixService.GetGuestInfoOf(vm)); }
                        catch { }

                        // VMware connections
                        SplitVMwareLocationReference(vm, ';', ref vmwareDatacenterId, ref vmwareFolderId, ref vmwareHostSystemId);
                        string vmwareVappId = "";
                        try { vmwareVappId = ElreRixService.GetVirtualAppId(vm).ToString(); }
                        catch { }
                        string id = "";
                        try { id = ElreRix.ElreRixService.GetIdOf(vm); }
                        catch { }

                        // Extended values
                        string vmSuperType = "";
                        try { ManagedEntityStatus status = ElreRixService.GetStatusOf(vm); vmSuperType = status.ToString(); }
                        catch { }
                        string vmBIOSUuid = "";
                        try { vmBIOSUuid = ElreRixService.GetBIOSUuidOf(ElreRixService.GetConfigInfoOf(vm)); }
                        catch { }
                        string vmInstanceUuid = "";
                        try { vmInstanceUuid = ElreRixService.GetInstanceUuidOf(ElreRixService.GetConfigInfoOf(vm)); }
                        catch { }
                        string vmBIOSVersion = "";
                        try { vmBIOSVersion = ElreRixService.GetHardwareSystemInfoOf(ElreRixService.GetHardwareOf(ElreRixService.GetConfigInfoOf(vm)), "BiosVersion", ""); }
                        catch { }
                        string upTimeStr = "";
                        try
                        {
                            // Uptime seconds become a TimeSpan and are formatted with the constant
                            // "c" format. For example, 90061 seconds gives "1.01:01:01".
                            int type = ElreRixService.GetQuickStatsOf(ElreRixService.GetSummaryOf(vm)).UptimeSeconds;
                            int seconds = int.Parse(type.ToString());
                            TimeSpan upTime = new TimeSpan(0, 0, 0, seconds);
                            upTimeStr = $"{upTime:c}";
                        }
                        catch { }
                        string vmGuestPolicy = "";
                        try
                        {
                            // A null mode is replaced by an empty string, so the Contains checks
                            // below cannot throw on it.
                            string policy = ElreRixService.GetGuestMonitoringModeOf(ElreRixService.GetGuestInfoOf(vm));
                            if (policy == null)
                            {
                                policy = "";
                            }
                            VMwareVersion vmwareVersion = VMwareVersion.GetVersion(new VMwareVersions(), policy);
                            // If no known version matches, the mode string is tested for "toolsok"
                            // before "toolsnotrunning", so a string containing both takes the
                            // first branch. Any other string is passed into the fallback text.
                            if (vmwareVersion == null)
                            {
                                if (policy.Contains("toolsok"))
                                {
                                    vmGuestPolicy = DallaRex.Language.GetText(1029);
                                }
                                else if (policy.Contains("toolsnotrunning"))
                                {
                                    vmGuestPolicy = DallaRex.Language.GetText(1011);
                                }
                                else
                                {
                                    vmGuestPolicy = DallaRex.Language.GetText(1023, policy);
                                }
                            }
                            else
                            {
                                // A matched version with an empty Name shows the raw mode string;
                                // otherwise the version name goes into localized text. The virtual
                                // WiFi flag appends further text in either case.
                                vmGuestPolicy = string.IsNullOrEmpty(vmwareVersion.Name) ? policy : DallaRex.Language.GetText(1022, vmwareVersion.Name);
                                if (vmwareVersion.HasVirtualWiFi)
                                {
                                    vmGuestPolicy = vmGuestPolicy + DallaRex.Language.GetText(1189);
                                }
                            }
                        }
                        catch { }
                        string cpuTimeStr = "";
                        try { int type = ElreRixService.GetExtendedRuntimeInfoOf(vm).MaxCpuUsage; cpuTimeStr = type.ToString(); }
                        catch { }
                        string maxMemoryUsageStr = "";
                        try { int type = ElreRixService.GetExtendedRuntimeInfoOf(vm).MaxMemoryUsage; maxMemoryUsageStr = type.ToString(); }
                        catch { }
                        string powerState = "";
                        try { VirtualMachinePowerState type = ElreRixService.GetExtendedRuntimeInfoOf(vm).PowerState; powerState = type.ToString(); }
                        catch { }
                        long cpuUsageMHz = 0L;
                        long cpuCapacityMHz = 0L;
                        long memoryMB = 0L;
                        long memoryMBInUse = 0L;
                        // powerState holds the enum's ToString text, so the usage figures below
                        // are read only when it is exactly "poweredOn". For any other state they
                        // stay 0.
                        if (powerState == "poweredOn")
                        {
                            try
                            {
                                // The summary is fetched again for each figure. If one read
                                // throws, the figures already read are kept and the rest stay 0.
                                int type = ElreRixService.GetQuickStatsOf(ElreRixService.GetSummaryOf(vm)).OverallCpuUsageMHz;
                                cpuUsageMHz = long.Parse(type.ToString());
                                type = ElreRixService.GetQuickStatsOf(ElreRixService.GetSummaryOf(vm)).CpusInMHz;
                                cpuCapacityMHz = long.Parse(type.ToString());
                                type = ElreRixService.GetQuickStatsOf(ElreRixService.GetSummaryOf(vm)).MemorySizeInMB;
                                memoryMB = long.Parse(type.ToString());
                                type = ElreRixService.GetQuickStatsOf(ElreRixService.GetSummaryOf(vm)).ActiveMemoryUsageMB;
                                memoryMBInUse = long.Parse(type.ToString());
                            }
                            catch { }
                        }
                        int percentCPUInt = 0;
                        // The capacity check avoids division by zero, so a powered-off machine
                        // shows 0 percent. The float result is truncated by the int cast: for
                        // example, 333 MHz of 1000 MHz gives 33.3, which becomes 33.
                        if (cpuCapacityMHz > 0)
                        {
                            percentCPUInt = (int)((float)cpuUsageMHz / (float)cpuCapacityMHz * 100F);
                        }
                        long virtualDiskSize = 0L;
                        long virtualDiskSizeInUse = 0L;
                        try
                        {
                            VirtualMachineUsageOnDatastore[] disks = ElreRixService.GetStorageUsageOf(ElreRixService.GetStorageOf(vm));
                            // Per datastore, the total size adds committed and uncommitted bytes,
                            // and the in-use size adds committed bytes only. For example, (10
                            // committed, 2 uncommitted) and (5, 0) give a total of 17 and 15 in
                            // use. A throw partway through keeps the sums reached so far.
                            foreach (VirtualMachineUsageOnDatastore disk in disks)
                            {
                                virtualDiskSize += (long)disk.Committed + (long)disk.Uncommitted;
                                virtualDiskSizeInUse += (long)disk.Committed;
                            }
                        }
                        catch { }
                        string guestName = "";
                        try { guestName = ElreRixService.GetGuestFullNameOf(ElreRixService.GetConfigInfoOf(vm)); }
                        catch { }
                        // These three defaults remain when the matching extra-config key is
                        // absent.
                        string firstDrive = DallaRex.Language.GetText(1016);
                        string locked = "";
                        string datastorePrimaryIndex = "";
                        try
                        {
                            ElreRixVirtualMachineConfigInfo config = ElreRixService.GetConfigInfoOf(vm);
                            OptionValue[] extraConfig;
                            if (config != null)
                            {
                                extraConfig = ElreRixService.GetExtraConfigOf(config);
                            }
                            else
                            {
                                extraConfig = null;
                            }
                            // A null config or null extra config becomes an empty array, so the
                            // loop simply does nothing. When a key appears more than once, the
                            // last occurrence wins.
                            foreach (OptionValue option in extraConfig ?? new OptionValue[0])
                            {
                                if (option.Key == "vmdktimestamp.uuid")
                                {
                                    object optionValue = option.Value;
                                    // Appending string.Empty turns a null option value into an
                                    // empty string rather than null.
                                    firstDrive = ((optionValue != null) ? optionValue.ToString() : null) + string.Empty;
                                }
                                else if (option.Key == "pattern")
                                {
                                    object optionValue = option.Value;
                                    locked = ((optionValue != null) ? optionValue.ToString() : null) + string.Empty;
                                }
                                else if (option.Key == "backend.datastore")
                                {
                                    DallaRexLibrary.CyteTro security = DallaRexLibrary.CyteTro.Instance();
                                    object optionValue = option.Value;
                                    // The stored datastore value is passed through the library's
                                    // Decrypt call before it is shown. If Decrypt throws, the
                                    // outer try leaves the earlier default.
                                    datastorePrimaryIndex = security.Decrypt(((optionValue != null) ? optionValue.ToString() : null) + string.Empty, true, "");
                                }
                            }
                        }
                        catch { }
                        // -1 stays in the row when the tools version cannot be read.
                        int toolsInt = -1;
                        try
                        {
                            toolsInt = GetVMToolsVersion(vm);
                        }
                        catch { }
                        ElreRixHostSystem host = null;
                        string datacenterName = DallaRex.Language.GetText(1032);
                        try
                        {
                            // Location is resolved against the arrays fetched once before the
                            // loop, so the inventory is not queried again for each machine. A null
                            // result throws inside the try, and the defaults are kept.
                            Tuple<ElreRixHostSystem, ElreRixDatacenter> hostDetails = ElreRixService.GetVirtualMachineLocation(vm, folders, datacenters, hosts, vapps);
                            if (hostDetails.Item1 != null)
                            {
                                host = hostDetails.Item1;
                            }
                            if (hostDetails.Item2 != null)
                            {
                                // The datacenter column shows the datacenter's id as returned by
                                // GetIdOf.
                                datacenterName = ElreRixService.GetIdOf(hostDetails.Item2);
                            }
                        }
                        catch { }
                        string hostName = DallaRex.Language.GetText(1032);
                        try
                        {
                            if (host != null)
                            {
                                hostName = ElreRixService.GetIdOf(host) + string.Empty;
                            }
                        }
                        catch { }
                        string hostTime = DallaRex.Language.GetText(1032);
                        try
                        {
                            if (host != null)
                            {
                                // GetTimeOf writes through the shared hostTimeValue, which is only
                                // copied into hostTime when it is non-empty.
                                ElreRixService.GetTimeOf(host, ';', ref hostTimeValue);
                                if (!string.IsNullOrEmpty(hostTimeValue))
                                {
                                    hostTime = hostTimeValue;
                                }
                            }
                        }
                        catch { }
                        string hostVemVersionsSoftware = string.Empty;
                        string hostVemVersionsVib = string.Empty;
                        string hostVemVersionsVmtoolsd1 = string.Empty;
                        string hostVemVersionsVmtoolsd2 = string.Empty;
                        // Unlike the fields above, this block has no local try, so an exception
                        // here ends the whole listing through the outer catch. Each version string
                        // is made non-null by appending string.Empty.
                        if (host != null && ElreRixService.GetSummaryOf(host) != null)
                        {
                            if (ElreRixService.GetSummaryOf(host).Config != null)
                            {
                                hostVemVersionsSoftware = ElreRixService.GetSoftwareVersionOf(ElreRixService.GetSummaryOf(host).Config) + string.Empty;
                                hostVemVersionsVib = ElreRixService.GetVibVersionOf(ElreRixService.GetSummaryOf(host).Config) + string.Empty;
                                hostVemVersionsVmtoolsd1 = ElreRixService.GetVmtoolsd1VersionOf(ElreRixService.GetSummaryOf(host).Config) + string.Empty;
                            }
                            if (ElreRixService.GetOptionsOf(ElreRixService.GetSummaryOf(host)) != null)
                            {
                                OptionValue[] hostOptions = ElreRixService.GetOptionsOf(ElreRixService.GetSummaryOf(host));
                                // Only the first option with this key is used; the loop breaks as
                                // soon as it finds one.
                                foreach (OptionValue option in hostOptions)
                                {
                                    if (option.Key == "hbr_filter.messageTS")
                                    {
                                        object optionValue = option.Value;
                                        hostVemVersionsVmtoolsd2 = ((optionValue != null) ? optionValue.ToString() : null) + string.Empty;
                                        break;
                                    }
                                }
                            }
                        }

                        // The extra column is added just before the first emitted row, and only
                        // once. A request whose offset skips every machine emits no rows and so
                        // adds no such column.
                        if (!columnsAndParamsSent)
                        {
                            response.AddColumn(DallaRex.Language.GetText(1033), DallaRex.Language.GetText(1033), typeof(string), true, false);
                            columnsAndParamsSent = true;
                        }
                        // There are 37 values in the same order as the columns: the 36 fixed
                        // columns followed by the server name for the extra column.
                        response.AddContentLine(id, vmSuperType, locationId, vmName, ownerId, vmwareDatacenterId, vmwareHostSystemId, vmwareFolderId, vmwareVappId,
                                                vmBIOSUuid, vmInstanceUuid, vmBIOSVersion, upTimeStr, vmGuestPolicy, cpuTimeStr, maxMemoryUsageStr, powerState,
                                                cpuUsageMHz, cpuCapacityMHz, memoryMB, memoryMBInUse, percentCPUInt,
                                                virtualDiskSize, virtualDiskSizeInUse,
                                                guestName, firstDrive, locked, datastorePrimaryIndex, toolsInt,
                                                hostVemVersionsSoftware, hostVemVersionsVib, hostVemVersionsVmtoolsd1, hostVemVersionsVmtoolsd2,
                                                datacenterName, hostName, hostTime, request.ServerName);
                        // rowCount counts only emitted rows and becomes the row count;
                        // machinesSeen keeps counting so the offset test stays past the skip range.
                        rowCount++;
                        machinesSeen++;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // For this message, an inner exception is thrown in place of the wrapper. Throwing it
            // this way replaces the inner exception's stack trace. Without an inner exception, and
            // for every other message, the original is rethrown with its stack trace intact.
            if (ex.Message == "datacenter unreachable")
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
            // Disposed whether the listing finished or threw.
            vmware?.Dispose("datacenters");
        }
        // rowCount is returned here only when no exception escaped the try.
        return rowCount;
    }

    /// <summary>
    /// Returns the number of snapshots across all trees. A machine without snapshot info counts as
    /// 0.
    /// </summary>
    int CountSnapshots(ElreRixVirtualMachine vm)
    {
        ElreRixVirtualMachineSnapshotInfo snapshotInfo = ElreRixService.GetSnapshotsInfoOf(vm);
        VirtualMachineSnapshotTree[] rootSnapshots;
        if (snapshotInfo == null)
        {
            rootSnapshots = null;
        }
        else
        {
            rootSnapshots = ElreRixService.GetTree(snapshotInfo);
        }

        return CountSnapshotTrees(rootSnapshots);
    }
    /// <summary>
    /// Each call counts the nodes in the array and adds the counts of their child arrays. For
    /// example, roots A (with children B and C) and D give 2 + (2 + 0 + 0) + 0 = 4. A null array
    /// counts as 0 and ends the recursion.
    /// </summary>
    int CountSnapshotTrees(VirtualMachineSnapshotTree[] trees)
    {
        if (trees == null)
        {
            return 0;
        }
        int descendantCount = 0;
        for (int i = 0; i < trees.Length; i++)
        {
            descendantCount += CountSnapshotTrees(ElreRixService.GetChildSnapshotTree(trees[i]));
        }
        return trees.Length + descendantCount;
    }

    string CpuTimeStr(long cpuTime)
    {
        return cpuTime.ToString();
    }
}
