/*
 * Wraps one property-collection result as a virtual machine, exposing info objects built on first
 * use and typed reference getters read through ElreRixPropertyHelper. PropertyPaths picks which
 * reference properties apply for a given API version, leaving parentVApp out before 4.1.
 * GetHostSystemAndDataCenter finds the VM's place in the inventory by matching reference values
 * against collections of folders, datacenters, host systems and virtual apps supplied by the
 * caller. GetNetworkInfos flattens guest NIC data into three arrays, and GetNetworkInfosAsStrings
 * joins each array into a delimited string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace ElreRix
{
    public class ElreRixVirtualMachine : ElreRixManagedEntity
    {
        /// <summary>
        /// Caches for the six info wrappers; each stays null until its getter first runs, then
        /// holds the one instance built from VirtualMachineObject.
        /// </summary>
        ElreRixVirtualMachineConfigInfo config;
        ElreRixVirtualMachineGuestInfo guest;
        ElreRixVirtualMachineRuntimeInfo runtime;
        ElreRixVirtualMachineSnapshotInfo snapshot;
        ElreRixVirtualMachineStorageInfo storage;
        ElreRixVirtualMachineSummary summary;

        public ElreRixVirtualMachine(ObjectContent virtualMachineObject) : base(virtualMachineObject)
        {

        }

        /// <summary>
        /// A null sequence gives an empty array; otherwise there is one wrapper per element, in
        /// input order.
        /// </summary>
        public static ElreRixVirtualMachine[] VirtualMachinesFromObjectContents(IEnumerable<ObjectContent> objectContents)
        {
            var res = new List<ElreRixVirtualMachine>();

            if (objectContents != null)
            {
                foreach (var oc in objectContents)
                {
                    var vm = new ElreRixVirtualMachine(oc);

                    res.Add(vm);
                }
            }

            return res.ToArray();
        }

        public ElreRixVirtualMachineConfigInfo Config
        {
            get
            {
                // Same build-once pattern as the other info getters below: construction happens
                // only on the first read.
                if (config == null)
                {
                    config = new ElreRixVirtualMachineConfigInfo(VirtualMachineObject);
                }
                return config;
            }
        }

        public ElreRixVirtualMachineGuestInfo Guest
        {
            get
            {
                if (guest == null)
                {
                    guest = new ElreRixVirtualMachineGuestInfo(VirtualMachineObject);
                }
                return guest;
            }
        }

        public ElreRixVirtualMachineRuntimeInfo Runtime
        {
            get
            {
                if (runtime == null)
                {
                    runtime = new ElreRixVirtualMachineRuntimeInfo(VirtualMachineObject);
                }
                return runtime;
            }
        }

        public ElreRixVirtualMachineSnapshotInfo Snapshot
        {
            get
            {
                if (snapshot == null)
                {
                    snapshot = new ElreRixVirtualMachineSnapshotInfo(VirtualMachineObject);
                }
                return snapshot;
            }
        }

        public ElreRixVirtualMachineStorageInfo Storage
        {
            get
            {
                if (storage == null)
                {
                    storage = new ElreRixVirtualMachineStorageInfo(VirtualMachineObject);
                }
                return storage;
            }
        }

        public ElreRixVirtualMachineSummary Summary
        {
            get
            {
                if (summary == null)
                {
                    summary = new ElreRixVirtualMachineSummary(VirtualMachineObject);
                }
                return summary;
            }
        }

        public ManagedObjectReference[] Datastore
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference[]>(VirtualMachineObject, PropertyPaths.datastore); }
        }

        public ManagedObjectReference EnvironmentBrowser
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference>(VirtualMachineObject, PropertyPaths.environmentBrowser); }
        }

        public ManagedEntityStatus GuestHeartbeatStatus
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedEntityStatus>(VirtualMachineObject, PropertyPaths.guestHeartbeatStatus); }
        }

        public ManagedObjectReference[] Network
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference[]>(VirtualMachineObject, PropertyPaths.network); }
        }

        /// <summary>
        /// Used by GetHostSystemAndDataCenter when the VM has no folder parent; its path is part of
        /// PropertyPaths only for API 4.1 and later.
        /// </summary>
        public ManagedObjectReference ParentVApp
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference>(VirtualMachineObject, PropertyPaths.parentVApp); }
        }

        public ManagedObjectReference ResourcePool
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference>(VirtualMachineObject, PropertyPaths.resourcePool); }
        }

        public static class PropertyPaths
        {
            public static readonly string datastore = ElreRixServerPlugIn.DorviTia.mpPersoldcxzpsj;
            public static readonly string environmentBrowser = ElreRixServerPlugIn.DorviTia.mpPersoldcxzprk;
            public static readonly string guestHeartbeatStatus = ElreRixServerPlugIn.DorviTia.mpPersoldcxzpsh;
            public static readonly string network = ElreRixServerPlugIn.DorviTia.mpPersoldcxzpsq;
            public static readonly string parentVApp = ElreRixServerPlugIn.DorviTia.mpPersoldcxzpsn;
            public static readonly string resourcePool = ElreRixServerPlugIn.DorviTia.mpPersoldcxzpsl;

            public static readonly string[] All = { datastore, environmentBrowser, guestHeartbeatStatus, network, parentVApp, resourcePool };

            public static readonly string[] AllPriorToV4_1 = { datastore, environmentBrowser, guestHeartbeatStatus, network, resourcePool };

            /// <summary>
            /// For example, 4.0 returns the five-path AllPriorToV4_1, while exactly 4.1 or 5.5
            /// returns All, which adds parentVApp.
            /// </summary>
            public static string[] AllPropertiesValidForAPIVersion(Version apiVersion)
            {
                if (apiVersion >= new Version(4, 1)) return All;
                return AllPriorToV4_1;
            }
        }

        /// <summary>
        /// Returns (host, datacenter), and either item can be null when no match is found. The
        /// datacenter comes from the parent virtual app when the VM has no Parent, and otherwise
        /// from walking up the folder parents. The host is the first in hostSystems whose VM list
        /// holds this VM's reference value.
        /// </summary>
        public Tuple<ElreRixHostSystem, ElreRixDatacenter> GetHostSystemAndDataCenter(IEnumerable<ElreRixFolder> folders, IEnumerable<ElreRixDatacenter> datacenters, IEnumerable<ElreRixHostSystem> hostSystems, IEnumerable<ElreRixVirtualApp> virtualApps)
        {
            ManagedObjectReference parent = this.Parent;
            ElreRixDatacenter dataCenter = null;

            // A VM inside a vApp may have no folder parent, so the vApp matched by reference value
            // is asked for its datacenter instead.
            if (parent == null && this.ParentVApp != null)
            {
                var vAppMoRef = this.ParentVApp;
                dataCenter = virtualApps?.FirstOrDefault(vApp => vApp.Reference.Value == vAppMoRef.Value)?.GetDataCenter(folders, datacenters, virtualApps);
            }

            // Also runs when the vApp route found nothing; in that case parent is still null, so
            // the loop is skipped and dataCenter stays null.
            if (dataCenter == null)
            {
                var datacenterMoRef = string.Empty;

                // Climbs the folder chain. If Parent is folder F1, F1's parent is folder F2, and
                // F2's parent has the datacenter type with value D, the loop visits F1 and F2 and
                // stops on D. A parent that is not in folders ends the walk with no datacenter.
                while (parent != null)
                {
                    // The type comparison ignores case; only the value of the matching reference
                    // is kept.
                    if (string.Equals(parent.Type, ElreRixServerPlugIn.DorviTia.mpPersoldcxzpsv, StringComparison.InvariantCultureIgnoreCase))
                    {
                        datacenterMoRef = parent.Value;
                        break;
                    }

                    var parentFolder = folders.FirstOrDefault(f => f.Reference.Value == parent.Value);

                    if (parentFolder == null) break;

                    parent = parentFolder.Parent;
                }
                // Nothing is looked up when the walk never reached a datacenter.
                if (!string.IsNullOrWhiteSpace(datacenterMoRef))
                {
                    dataCenter = datacenters.FirstOrDefault(d => d.Reference.Value == datacenterMoRef);
                }
            }
            ElreRixHostSystem hs = null;
            // Matching is by reference value only, not type; the first host that lists this VM
            // wins.
            foreach (ElreRixHostSystem hostSystem in hostSystems)
            {
                bool isMatch = hostSystem.VM.Any(vmRef => vmRef.Value == this.Reference.Value);
                if (isMatch)
                {
                    hs = hostSystem;
                    break;
                }
            }
            return Tuple.Create(hs, dataCenter);
        }

        /// <summary>
        /// Each output is empty when its array is empty; the DHCP flags are written with
        /// bool.ToString, so they appear as True or False.
        /// </summary>
        public void GetNetworkInfosAsStrings(char delimiter, out string ipAddressesString, out string dnsIPAddressesString, out string dhcpString)
        {
            ipAddressesString = string.Empty;
            dnsIPAddressesString = string.Empty;
            dhcpString = string.Empty;

            var del = delimiter.ToString();

            string[] ipAddresses;
            string[] dnsIPAddresses;
            bool[] dhcp;
            GetNetworkInfos(out ipAddresses, out dnsIPAddresses, out dhcp);

            foreach (var ipAddress in ipAddresses)
            {
                ipAddressesString = Append(ipAddressesString, ipAddress, del);
            }

            foreach (var dnsIP in dnsIPAddresses)
            {
                dnsIPAddressesString = Append(dnsIPAddressesString, dnsIP, del);
            }

            foreach (var dh in dhcp)
            {
                bool dhv = dh;
                dhcpString = Append(dhcpString, dhv.ToString(), del);
            }

            ipAddressesString = RemoveLastDelimiter(ipAddressesString, delimiter);
            dnsIPAddressesString = RemoveLastDelimiter(dnsIPAddressesString, delimiter);
            dhcpString = RemoveLastDelimiter(dhcpString, delimiter);
        }

        /// <summary>
        /// The three arrays are not parallel. dhcp gets one flag per NIC that has DnsConfig, while
        /// DNS and IP entries are flattened across all NICs. For example, a NIC with DHCP on, two
        /// DNS servers and one address, followed by a NIC with no DnsConfig and two addresses,
        /// gives dhcp {true}, two dnsIPAddresses and three ipAddresses.
        /// </summary>
        public void GetNetworkInfos(out string[] ipAddresses, out string[] dnsIPAddresses, out bool[] dhcp)
        {
            var ipList = new List<string>();
            var dhcpList = new List<bool>();
            var dnsList = new List<string>();

            // Exceptions are swallowed; whatever was collected before the failure is still
            // returned.
            try
            {
                var netList = this.Guest.Net;

                if (netList != null)
                {
                    foreach (var nic in netList)
                    {
                        var dnsNic = nic.DnsConfig;
                        if (dnsNic != null)
                        {
                            dhcpList.Add(dnsNic.Dhcp);

                            if (dnsNic.IpAddress != null)
                            {
                                foreach (string dnsIP in dnsNic.IpAddress)
                                {
                                    // Null entries become empty strings, so the joined output
                                    // keeps a slot for them.
                                    dnsList.Add(dnsIP ?? string.Empty);
                                }
                            }
                        }

                        var ipAddressTable = nic.IpAddress;
                        if (ipAddressTable != null)
                        {
                            foreach (var ip in ipAddressTable)
                            {
                                ipList.Add(ip ?? string.Empty);
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            // The out arrays are never null, though they may be empty.
            ipAddresses = ipList.ToArray();
            dhcp = dhcpList.ToArray();
            dnsIPAddresses = dnsList.ToArray();
        }
    }
}
