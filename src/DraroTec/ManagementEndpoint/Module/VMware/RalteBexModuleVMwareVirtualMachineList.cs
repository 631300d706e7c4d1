/*
 * Answers the getVMwareVirtualMachineList command with one table row per virtual machine.
 * HandleRequest lets the base class read the connection settings, declares 37 columns and reads
 * the sample-data flag. It then either connects through VMwareServiceHelper and walks the
 * service's virtual machines, or emits two fixed sample rows. AddVirtualMachines applies offset
 * and limit and reads each field in its own try block, so a failing read leaves that column at its
 * default. CountOutOfSyncSnapshot and CountSnaphotTree supply the snapshot count, and row values
 * are positional, following the header order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RoyalCommon.Server.DraroTec;
using RoyalDocumentLibrary;
using ElreRix;
using DraroTec.ManagementEndpoint.Module;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal class RalteBexModuleVMwareVirtualMachineList :
        RalteBexModuleVMwareBase
    {
        private static readonly string optionGroup = "Filter";
        /// <summary>
        /// Argument name that switches the command to canned rows instead of a live connection to
        /// the VMware service.
        /// </summary>
        private static readonly string sampleDataArgument = "sampledata";

        public override string Name => "getVMwareVirtualMachineList";

        public RalteBexModuleVMwareVirtualMachineList()
        {
            Arguments.Add(new RalteBexModuleCommandArgument(
                optionGroup, "Filter expression", false, "", true));
            Arguments.Add(new RalteBexModuleCommandArgument(
                sampleDataArgument, "Return sample data", false, "false", true));
        }

        public override void HandleRequest(DraroTecRequest request, ResponseBuilder responseBuilder)
        {
            // Runs first because it fills vmwareServiceUrl, vmwareServicePort and
            // skipCertificateErrors, which AddVirtualMachines uses to connect and to decide on
            // certificate handling.
            base.HandleRequest(request, responseBuilder);

            bool sampleData = false;

            // The order of these headers fixes the position of every value passed to AddRow;
            // adding, removing or moving a header needs the same change in both AddVirtualMachines
            // and AddSampleVirtualMachines, or values land in the wrong columns.
            responseBuilder.AddHeader(
                "virtualmachinedisplayname",
                "virtualmachinedisplayname",
                typeof(string),
                false,
                false);
            responseBuilder.AddHeader(
                "virtualmachinemoref",
                "Virtual Machine MoRef",
                typeof(string),
                false,
                false);
            responseBuilder.AddHeader(
                "ipv4addresses",
                "IPv4 Addresses",
                typeof(string),
                false,
                false);
            responseBuilder.AddHeader(
                "primaryipv4address",
                "Primary IPv4 Address",
                typeof(string),
                false,
                false);
            responseBuilder.AddHeader(
                "ipv6addresses",
                "IPv6 Addresses",
                typeof(string),
                false,
                false);
            responseBuilder.AddHeader(
                "networks",
                "Networks",
                typeof(string),
                false,
                false);
            responseBuilder.AddHeader(
                "macaddresses",
                "MAC Addresses",
                typeof(string),
                false,
                false);
            responseBuilder.AddHeader(
                "nameservers",
                "Name Servers",
                typeof(string),
                false,
                false);
            responseBuilder.AddHeader(
                "dnsnameofdefaultipaddress",
                "DNS Name",
                typeof(string),
                false,
                false);
            responseBuilder.AddHeader(
                "hostname",
                "Host Name",
                typeof(string),
                false,
                false);
            responseBuilder.AddHeader(
                "domainname",
                "domainname",
                typeof(string),
                false,
                false);
            responseBuilder.AddHeader(
                "virtualmachinefolderpath",
                "Folder Path",
                typeof(string),
                false,
                false);
            responseBuilder.AddHeader(
                "virtualmachineuptime",
                "virtualmachineuptime",
                typeof(TimeSpan),
                false,
                false);
            responseBuilder.AddHeader(
                "virtualmachinehardwareversion",
                "Hardware Version",
                typeof(string),
                false,
                false);
            responseBuilder.AddHeader(
                "virtualmachinemaxcpuusage",
                "Max CPU Usage",
                typeof(int),
                false,
                false);
            responseBuilder.AddHeader(
                "virtualmachinemaxmemoryusage",
                "Max Memory Usage",
                typeof(int),
                false,
                false);
            responseBuilder.AddHeader(
                "virtualmachinepowerstate",
                "Power State",
                typeof(string),
                false,
                false);
            responseBuilder.AddHeader(
                "virtualmachineguestmemoryusage",
                "Guest Memory Usage",
                typeof(long),
                false,
                false);
            responseBuilder.AddHeader(
                "virtualmachinehostmemoryusage",
                "Host Memory Usage",
                typeof(long),
                false,
                false);
            responseBuilder.AddHeader(
                "virtualmachinesharedmemory",
                "Shared Memory",
                typeof(long),
                false,
                false);
            responseBuilder.AddHeader(
                "virtualmachineprivatememory",
                "Private Memory",
                typeof(long),
                false,
                false);
            responseBuilder.AddHeader(
                "virtualmachinememoryusagepercent",
                "Memory Usage Percent",
                typeof(int),
                false,
                false);
            responseBuilder.AddHeader(
                "virtualmachineprovisionedspacebyte",
                "Provisioned Space",
                typeof(long),
                false,
                false);
            responseBuilder.AddHeader(
                "virtualmachinecommittedspacebyte",
                "Committed Space",
                typeof(long),
                false,
                false);
            responseBuilder.AddHeader(
                "virtualmachinesnapshotparentsortedlist",
                "virtualmachinesnapshotparentsortedlist",
                typeof(string),
                false,
                false);
            responseBuilder.AddHeader(
                "virtualmachineannotation",
                "Annotation",
                typeof(bool),
                false,
                false);
            responseBuilder.AddHeader(
                "virtualmachinecustomfield",
                "Custom Field",
                typeof(int),
                false,
                false);
            responseBuilder.AddHeader(
                "virtualmachineproductname",
                "Product Name",
                typeof(string),
                false,
                false);
            responseBuilder.AddHeader(
                "virtualmachinesnapshotcount",
                "Snapshot Count",
                typeof(int),
                false,
                false);
            responseBuilder.AddHeader(
                "hypervisorcpumodel",
                "Hypervisor CPU Model",
                typeof(string),
                false,
                false);
            responseBuilder.AddHeader(
                "hypervisorcpucores",
                "Hypervisor CPU Cores",
                typeof(string),
                false,
                false);
            responseBuilder.AddHeader(
                "hypervisorphysicalmemory",
                "hypervisorphysicalmemory",
                typeof(string),
                false,
                false);
            responseBuilder.AddHeader(
                "virtualmachinedatacenter",
                "virtualmachinedatacenter",
                typeof(string),
                false,
                false);
            responseBuilder.AddHeader(
                "hypervisordatacenter",
                "hypervisordatacenter",
                typeof(string),
                false,
                false);
            responseBuilder.AddHeader(
                "hypervisorname",
                "hypervisorname",
                typeof(string),
                false,
                false);
            responseBuilder.AddHeader(
                "hypervisormoref",
                "hypervisormoref",
                typeof(string),
                false,
                false);
            responseBuilder.AddHeader(
                "collectiontype",
                "collectiontype",
                typeof(string),
                true,
                false);

            long limit;
            int count;

            foreach (RalteBexModuleCommandArgument a in Arguments)
            {
                if (a.Name == optionGroup)
                {
                    a.GetValue(request);
                }
                else if (a.Name == sampleDataArgument)
                {
                    // bool.Parse accepts "true" or "false" in any letter case and throws on
                    // anything else, including an empty string; the catch turns such values into
                    // false, so live data is returned unless sample data is asked for explicitly.
                    try
                    {
                        sampleData = bool.Parse(a.GetValue(request));
                    }
                    catch
                    {
                        sampleData = false;
                    }
                }
            }

            // AddVirtualMachines treats a limit of 0 as no cap on the number of rows.
            limit = GetLimit(request);

            if (!sampleData)
            {
                count = AddVirtualMachines(request, responseBuilder, limit,
                    vmwareServiceUrl, vmwareServicePort);
            }
            else
            {
                count = AddSampleVirtualMachines(request, responseBuilder);
            }

            // The count reported is the number of rows actually added, so virtual machines skipped
            // by the offset are not included.
            SetCount(responseBuilder, count);
        }

        /// <summary>
        /// Adds two fixed rows in header order without contacting any server and always reports 2;
        /// only the collection-type column is taken from the request.
        /// </summary>
        private int AddSampleVirtualMachines(DraroTecRequest request, ResponseBuilder responseBuilder)
        {
            responseBuilder.AddRow(new object[] {
                "SampleVM01",
                "vm-101",
                "203.0.113.10;203.0.113.11",
                "203.0.113.10",
                "fe80::10",
                "fe80::10",
                "Sample",
                "203.0.113.1",
                "samplevm01.sample.example",
                "samplevm01",
                "sample.example",
                "/Datacenter01/vm",
                "1.02:03:04",
                "v19",
                "2400",
                "4096",
                "poweredOn",
                20,
                621,
                21,
                597,
                3,
                18425643720L,
                18425643720L,
                "Snapshot01",
                "Sample",
                "Field01",
                "Product01",
                0,
                "Sample CPU Model A",
                "16",
                "32",
                "Datacenter01",
                "Datacenter01",
                "host01.sample.example",
                "host01.sample.example",
                GetCollectionType(request)
            });
            responseBuilder.AddRow(new object[] {
                "SampleVM02",
                "vm-101",
                "203.0.113.20;203.0.113.21",
                "203.0.113.20",
                "",
                "",
                "",
                "",
                "samplevm02.sample.example",
                "samplevm02",
                "sample.example",
                "/Datacenter01/vm",
                "0.00:00:00",
                "v17",
                "0",
                "4096",
                "poweredOn",
                0,
                375,
                4,
                352,
                0,
                38831471357L,
                21669427143L,
                "",
                "Sample VM",
                "",
                "",
                1,
                "Sample CPU Model B",
                "8",
                "32",
                "Datacenter02",
                "Datacenter02",
                "host02.sample.example",
                "host02.sample.example",
                GetCollectionType(request)
            });

            return 2;
        }

        /// <summary>
        /// Connects once, fetches datacenters, folders, hosts, virtual apps and virtual machines up
        /// front, then builds one row per virtual machine and returns the number of rows added.
        /// count tracks every machine passed, whether skipped by the offset or added, while added
        /// tracks rows only.
        /// </summary>
        private int AddVirtualMachines(DraroTecRequest request, ResponseBuilder responseBuilder,
            long limit, string serviceUrl, int servicePort)
        {
            int count = 0;
            int added = 0;
            // These four are declared outside the loop and filled by ref, so a value left in them
            // for one virtual machine is still present when the next one is processed unless the
            // call assigns it again.
            string networkList = null;
            string nameServerList = null;
            string macAddressList = null;
            string clusterMoref = null;

            ElreRixService service = null;
            try
            {
                // If this throws, service stays null, and the finally block's null-conditional
                // call skips the logout.
                service =
                    VMwareServiceHelper.GetElreRixServiceFromRequest(
                        serviceUrl, servicePort, request, skipCertificateErrors);

                Dictionary<string, string> hyperVisorVirtualToPhysicalMapping =
                    new Dictionary<string, string>();

                // These arrays are fetched once and reused for every virtual machine when
                // resolving its host and datacenter below.
                ElreRixDatacenter[] datacenters = service.RetrieveDatacenters();
                ElreRixFolder[] folders = service.RetrieveFolders();
                ElreRixHostSystem[] hosts = service.RetrieveHostSystems();
                ElreRixVirtualApp[] virtualApps = new ElreRixVirtualApp[0];
                // A failure to retrieve virtual apps is swallowed, leaving the empty array, so
                // listing still proceeds, just without virtual-app data for host lookup.
                try
                {
                    virtualApps = service.RetrieveVirtualApps();
                } catch
                {
                }
                ElreRixVirtualMachine[] virtualMachines =
                    service.RetrieveVirtualMachines();

                // A null result produces no rows and a return value of 0.
                if (virtualMachines != null)
                {
                    foreach (ElreRixVirtualMachine virtualMachine
                        in virtualMachines)
                    {
                        // Trace with offset 3 and limit 2: machines 1 to 3 only increment count,
                        // machines 4 and 5 become rows, and machine 6 hits the limit check and
                        // ends the loop. An offset of 0 skips nothing.
                        if (GetOffset(request) != 0 && count < GetOffset(request))
                        {
                            count++;
                            continue;
                        }
                        if (limit != 0 && added >= limit)
                        {
                            break;
                        }

                        string primaryIpv4Address = String.Empty;
                        // Takes the runtime IP address first and falls back to the guest-reported
                        // one only when the runtime value is null or empty; any exception leaves
                        // an empty string.
                        try { primaryIpv4Address =
                            virtualMachine.GetRuntime().GetIpAddress();
                            if (String.IsNullOrEmpty(primaryIpv4Address)) {
                                primaryIpv4Address =
                                    virtualMachine.GetGuest().GetIpAddress();
                            }
                        } catch {}

                        string ipv4AddressesList = String.Empty;
                        try { ipv4AddressesList =
                            virtualMachine.GetGuestNet().GetIpv4AddressesList();
                        } catch {}

                        string ipv6AddressesList = String.Empty;
                        try { ipv6AddressesList =
                            virtualMachine.GetGuestNet().GetIpv6AddressesList();
                        } catch {}

                        // Unlike the surrounding reads, this call is not wrapped in its own try,
                        // so an exception here leaves the loop through the outer catch and ends
                        // the whole listing after the finally logout.
                        virtualMachine.GetGuestNetworkInfo(';',
                            ref networkList, ref nameServerList, ref macAddressList);

                        string dnsName = String.Empty;
                        try { dnsName =
                            virtualMachine.GetGuestNet().
                            GetDnsNameForPrimaryIpAddress();
                        } catch {}

                        string displayName = String.Empty;
                        try { displayName =
                            virtualMachine.GetName(); } catch {}
                        string moref = String.Empty;
                        try { moref =
                            virtualMachine.GetMoref().ToString(); } catch {}

                        string hostname = String.Empty;
                        try { hostname =
                            virtualMachine.GetGuestNet().GetHostname(); }
                        catch {}
                        string domainname = String.Empty;
                        try { domainname =
                            virtualMachine.GetGuestNet().GetDomainname(); }
                        catch {}

                        // Strips the managed-entity path prefix so the folder path column shows
                        // only the part after it.
                        string folderPath = String.Empty;
                        try { folderPath =
                            virtualMachine.GetFolder().GetPath().Replace(
                            ElreRixFolder.VMwareFolderManagedEntityPathPrefix,
                            ""); } catch { }

                        string uptimeSeconds = String.Empty;
                        try {
                            // Trace: 93784 uptime seconds become a TimeSpan of 1 day, 2 hours, 3
                            // minutes and 4 seconds, formatted as "1.02:03:04". Any failure, such
                            // as a value outside the int range, leaves an empty string.
                            int seconds = int.Parse(
                                virtualMachine.GetSummary().GetQuickStats().
                                GetUptimeSeconds().ToString());
                            TimeSpan runtime = new TimeSpan(0, 0, 0, seconds);
                            uptimeSeconds = $"{runtime}";
                        } catch {}

                        string hardwareVersion = String.Empty;
                        try {
                            String config =
                                virtualMachine.GetRuntime().GetConfigVersion();
                            if (config == null) { config = String.Empty; }
                            // With no known version, "vmx-19" gives "v19", "vmx13" gives "v13",
                            // and "abc" gives "unknown abc". With a known version, its hardware
                            // version is prefixed with "v", or the raw config is used when that is
                            // empty, and " (Not cluster compatible)" is appended when the version
                            // reports it.
                            VMwareVersion version =
                                VMwareVersion.Instance.FetchVersion(config);
                            if (version == null) {
                                if (config.Contains("vmx-")) {
                                    hardwareVersion = "v" + config.Substring(config.IndexOf("vmx-") + 4);
                                } else if (config.Contains("vmx")) {
                                    hardwareVersion = "v" + config.Substring(config.IndexOf("vmx") + 3);
                                } else {
                                    hardwareVersion = "unknown " + config;
                                }
                            }
                            else {
                                hardwareVersion = String.IsNullOrEmpty(
                                    version.GetHardwareVersion()) ? config
                                    : "v" + version.GetHardwareVersion();
                                if (version.IsClusterIncompatible()) {
                                    hardwareVersion += " (Not cluster compatible)";
                                }
                            }
                        } catch {}

                        string maxCpuUsage = String.Empty;
                        try { maxCpuUsage =
                            virtualMachine.GetRuntime().GetMaxCpuUsage().
                            ToString(); } catch {}
                        string maxMemoryUsage = String.Empty;
                        try { maxMemoryUsage =
                            virtualMachine.GetRuntime().GetMaxMemoryUsage().
                            ToString(); } catch {}
                        string powerState = String.Empty;
                        try { powerState =
                            virtualMachine.GetRuntime().GetPowerState().
                            ToString(); } catch {}

                        long guestMemoryUsage = 0L;
                        long hostMemoryUsage = 0L;
                        long sharedMemory = 0L;
                        long privateMemory = 0L;
                        // Compares against the exact text "poweredOn", so for any other state all
                        // four memory figures stay 0. If one parse fails, the values parsed before
                        // it are kept and the rest remain 0.
                        if (powerState == "poweredOn") {
                            try {
                            guestMemoryUsage = long.Parse(
                                virtualMachine.GetSummary().GetQuickStats().
                                GetGuestMemoryUsage().ToString());
                            hostMemoryUsage = long.Parse(
                                virtualMachine.GetSummary().GetQuickStats().
                                GetHostMemoryUsage().ToString());
                            sharedMemory = long.Parse(
                                virtualMachine.GetSummary().GetQuickStats().
                                GetSharedMemory().ToString());
                            privateMemory = long.Parse(
                                virtualMachine.GetSummary().GetQuickStats().
                                GetPrivateMemory().ToString());
                            } catch {}
                        }
                        int memoryUsagePercent = 0;
                        // Trace: guest 20 and host 621 give 20 / 621 * 100 = 3.22, truncated to 3.
                        // A host usage of 0 skips the division and leaves 0.
                        if (hostMemoryUsage > 0) {
                            memoryUsagePercent = (int)(
                                (float)guestMemoryUsage
                                / (float)hostMemoryUsage * 100f);
                        }
                        // For each datastore, shared adds committed plus uncommitted and unshared
                        // adds committed only. For example, committed 10 and uncommitted 5 give
                        // shared 15 and unshared 10. These fill the provisioned-space and
                        // committed-space columns.
                        long shared = 0;
                        long unshared = 0;
                        try {
                            foreach (VirtualMachineUsageOnDatastore usage
                                in virtualMachine.GetStorage().
                                GetPerDatastoreUsage()) {
                                shared += usage.getCommitted();
                                shared += usage.getUncommitted();
                                unshared += usage.getCommitted();
                            }
                        } catch {}
                        string snapshotparentsortedlist = String.Empty;
                        try { snapshotparentsortedlist =
                            virtualMachine.GetLayout().GetSnapshotLayout(); }
                        catch {}

                        // Annotation defaults to "None", while the custom field and product name
                        // default to empty strings.
                        string annotation = "None";
                        string customfield = string.Empty;
                        string productName = string.Empty;
                        try {
                            ElreRixVirtualMachineConfigInfo
                                config =
                                virtualMachine.GetConfig();
                            // A null config leaves ov null, so the foreach throws into the empty
                            // catch and the defaults remain. An exception part way through the
                            // loop keeps any values already matched.
                            OptionValue[] ov = config == null ?
                                null : config.GetOv() ;
                            foreach (OptionValue o in ov) {
                                if (o.Key.Equals("annotation")) {
                                    annotation = o.Value?.ToString() ?? "";
                                }
                                else if (o.Key.Equals("customfield")) {
                                    customfield = o.Value?.ToString() ?? "";
                                }
                                else if (o.Key.Equals("productName")) {
                                    // The stored product name is passed through the security
                                    // interface's Decrypt before it is shown.
                                    RoyalSecurityInterface security =
                                        RoyalSecurity.GetSecurityInterface();
                                    string productNameAsEncoded =
                                        o.Value?.ToString() ?? "";
                                    productName = security.Decrypt(
                                        productNameAsEncoded, true,
                                        String.Empty);
                                }
                            }
                        } catch {}

                        // -1 marks a failed count and stays in the row, while 0 means the machine
                        // has no snapshots.
                        int syncronizedwithoutsnapshotcount = -1;
                        try {
                            syncronizedwithoutsnapshotcount =
                                CountOutOfSyncSnapshot(virtualMachine);
                        } catch {}

                        ElreRixHostSystem hostSystem = null;
                        string hypervisor = "None";
                        try {
                            // Item2 is a datacenter, so hypervisor ends up holding the datacenter
                            // name and fills the hypervisordatacenter column.
                            Tuple<ElreRixHostSystem, ElreRixDatacenter>
                                hostSystemDatacenter =
                                virtualMachine.GetHostSystemAndDatacenter(
                                    folders, datacenters, hosts, virtualApps);
                            if (hostSystemDatacenter.Item1 != null) {
                                hostSystem = hostSystemDatacenter.Item1;
                            }
                            if (hostSystemDatacenter.Item2 != null) {
                                hypervisor =
                                    hostSystemDatacenter.Item2.GetName();
                            }
                        } catch {}

                        // hypervisorcluster holds the host system's name and fills the
                        // hypervisorname column; it stays "None" when no host was resolved.
                        string hypervisorcluster = "None";
                        try {
                            if (hostSystem != null) {
                                hypervisorcluster =
                                    hostSystem.GetName() ?? String.Empty;
                            }
                        } catch {}

                        string hypervisorclustermoref = "None";
                        try {
                            if (hostSystem != null) {
                                // clusterMoref lives outside the loop and is passed by ref, so the
                                // value may come from an earlier machine unless the call reassigns
                                // it.
                                hostSystem.GetClusterMoref(';', ref clusterMoref);
                                if (!string.IsNullOrEmpty(clusterMoref)) {
                                    hypervisorclustermoref = clusterMoref;
                                }
                            }
                        } catch {}

                        string runninghost = String.Empty;
                        string physicalhost = String.Empty;
                        string physicalmemory = String.Empty;
                        string datacenter = String.Empty;
                        // runninghost receives the CPU speed in Hz for the hypervisorcpumodel
                        // column, and physicalhost receives the core count. These reads sit
                        // outside any try, so an exception here ends the whole listing.
                        if (hostSystem != null &&
                            hostSystem.GetHardware() != null) {
                            if (hostSystem.GetHardware().GetCpuInfo() != null) {
                                runninghost = hostSystem.GetHardware().
                                    GetCpuInfo().GetHz().ToString() ?? String.Empty;
                                physicalhost = hostSystem.GetHardware().
                                    GetCpuInfo().GetNumCpuCores().ToString() ??
                                    String.Empty;
                                physicalmemory = hostSystem.GetHardware().
                                    GetMemorySize().ToString() ?? String.Empty;
                            }
                            // Only the first option keyed "Datacenter" is used because of the
                            // break; its value fills the virtualmachinedatacenter column.
                            if (hostSystem.GetSummary().GetConfig() != null) {
                                foreach (OptionValue ov in
                                    hostSystem.GetSummary().GetConfig().GetOp()) {
                                    if (ov.Key.Equals("Datacenter")) {
                                        datacenter =
                                            ov.Value?.ToString() ?? String.Empty;
                                        break;
                                    }
                                }
                            }
                        }

                        // Values are positional and must match the 37 headers declared in
                        // HandleRequest.
                        responseBuilder.AddRow(
                            displayName,
                            moref,
                            ipv4AddressesList,
                            primaryIpv4Address,
                            ipv6AddressesList,
                            networkList,
                            macAddressList,
                            nameServerList,
                            dnsName,
                            hostname,
                            domainname,
                            folderPath,
                            uptimeSeconds,
                            hardwareVersion,
                            maxCpuUsage,
                            maxMemoryUsage,
                            powerState,
                            guestMemoryUsage,
                            hostMemoryUsage,
                            sharedMemory,
                            privateMemory,
                            memoryUsagePercent,
                            shared,
                            unshared,
                            snapshotparentsortedlist,
                            annotation,
                            customfield,
                            productName,
                            syncronizedwithoutsnapshotcount,
                            runninghost,
                            physicalhost,
                            physicalmemory,
                            datacenter,
                            hypervisor,
                            hypervisorcluster,
                            hypervisorclustermoref,
                            GetCollectionType(request)
                        );
                        // Both counters advance together for added rows, while count alone
                        // advances for skipped ones.
                        added++;
                        count++;
                    }
                }
            }
            catch (Exception e)
            {
                // Only when the stack trace text is exactly that single frame is the inner
                // exception rethrown, if there is one; every other exception is rethrown unchanged
                // after the finally block logs out.
                if (e.StackTrace ==
                    "   at ElreRix.ElreRixService" +
                    ".RetrieveVirtualMachines()") {
                        if (e.InnerException != null) {
                            throw e.InnerException;
                        }
                        throw;
                    }
                throw;
            }
            finally
            {
                // Runs on success and on failure, so the session opened above is closed either
                // way.
                service?.Logout();
            }
            return added;
        }

        /// <summary>
        /// Returns the total number of snapshots in the machine's snapshot tree. Missing snapshot
        /// info passes null down, which counts as 0.
        /// </summary>
        private int CountOutOfSyncSnapshot(
            ElreRixVirtualMachine virtualMachine)
        {
            int total = 0;
            int count = total;
            RalteBexModuleVMwareVirtualMachineList modules = this;
            ElreRixVirtualMachineSnapshotInfo snapshotInfo =
                virtualMachine.GetSnapshot();
            VirtualMachineSnapshotTree[] rootSnapshotList;
            if (snapshotInfo == null) {
                rootSnapshotList = null;
            } else {
                rootSnapshotList = snapshotInfo.GetRootSnapshotList();
            }
            return count + modules.CountSnaphotTree(rootSnapshotList);
        }


        /// <summary>
        /// Counts every node recursively. Trace: roots A and B, where A has child C, give 1 + 0 for
        /// A's subtree and 0 for B's, so 2 + 1 = 3. A null child list counts as 0.
        /// </summary>
        private int CountSnaphotTree(
            VirtualMachineSnapshotTree[] rootSnapshots)
        {
            if (rootSnapshots == null) {
                return 0;
            }

            int result = 0;

            foreach (VirtualMachineSnapshotTree snapshot in rootSnapshots) {
                result = result + CountSnaphotTree(snapshot.GetChildSnapshotList());
            }

            return rootSnapshots.Length + result;
        }

        /// <summary>
        /// Returns the byte count as plain digits with no unit scaling; for example, 1024 gives
        /// "1024".
        /// </summary>
        private string FormatBytes(long bytes)
        {
            return bytes.ToString();
        }
    }
}
