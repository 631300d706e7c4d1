/*
 * Wraps one property-collection result (ObjectContent) as a host system and exposes its properties
 * through typed getters. HostSystemsFromObjectContents turns a batch of results into wrappers.
 * Config is built on first use and cached, while the reference getters read VirtualMachineObject
 * through ElreRixPropertyHelper on every call. GetNetworkInfos gathers one address per virtual NIC
 * from Config, and GetNetworkInfosAsStrings joins that list into one delimited string.
 */
using System.Collections.Generic;
namespace ElreRix
{
    public class ElreRixHostSystem : ElreRixManagedEntity
    {
        /// <summary>
        /// Cache for Config; it stays null until the getter first runs.
        /// </summary>
        ElreRixHostConfigInfo config;

        public ElreRixHostSystem(ObjectContent datacenterObject) : base(datacenterObject)
        {

        }

        /// <summary>
        /// A null sequence yields an empty array rather than null; otherwise each element becomes
        /// one wrapper, in input order, with duplicates kept.
        /// </summary>
        public static ElreRixHostSystem[] HostSystemsFromObjectContents(IEnumerable<ObjectContent> objectContents)
        {
            var res = new List<ElreRixHostSystem>();

            if (objectContents != null)
            {
                foreach (var oc in objectContents)
                {
                    var vm = new ElreRixHostSystem(oc);

                    res.Add(vm);
                }
            }

            return res.ToArray();
        }

        public ElreRixHostConfigInfo Config
        {
            get
            {
                // Built once from VirtualMachineObject and then reused, so every later read of
                // Config returns the same instance.
                if (config == null)
                {
                    config = new ElreRixHostConfigInfo(VirtualMachineObject);
                }
                return config;
            }
        }

        public ManagedObjectReference[] Datastore
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference[]>(VirtualMachineObject, PropertyPaths.datastore); }
        }

        public ManagedObjectReference[] DatastoreBrowser
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference[]>(VirtualMachineObject, PropertyPaths.datastoreBrowser); }
        }

        public ManagedObjectReference[] Network
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference[]>(VirtualMachineObject, PropertyPaths.network); }
        }

        public ManagedObjectReference ServiceSystem
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference>(VirtualMachineObject, ElreRixServerPlugIn.DorviTia.mpPersoldcxzpkt); }
        }

        public ManagedObjectReference[] VM
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference[]>(VirtualMachineObject, PropertyPaths.vm); }
        }

        /// <summary>
        /// ipAddressesString stays empty when no addresses were collected; entries keep the order
        /// GetNetworkInfos returned, joined by the inherited Append and RemoveLastDelimiter
        /// helpers.
        /// </summary>
        public void GetNetworkInfosAsStrings(char delimiter, out string ipAddressesString)
        {
            ipAddressesString = string.Empty;

            var del = delimiter.ToString();

            string[] ipAddresses;
            GetNetworkInfos(out ipAddresses);

            foreach (var ipAddress in ipAddresses)
            {
                ipAddressesString = Append(ipAddressesString, ipAddress, del);
            }

            ipAddressesString = RemoveLastDelimiter(ipAddressesString, delimiter);
        }

        /// <summary>
        /// Produces one entry per virtual NIC: for two NICs where only the first has an address,
        /// the result is {address, empty string}. A null Config, network or NIC list gives an empty
        /// array.
        /// </summary>
        public void GetNetworkInfos(out string[] ipAddresses)
        {
            var ipList = new List<string>();

            // Any exception while reading the config is swallowed, and the entries added before it
            // are still returned.
            try
            {
                var configInfo = this.Config;
                var vnics = configInfo?.Network?.Vnic;
                if (vnics != null)
                {
                    foreach (var vnic in vnics)
                    {
                        var ip = vnic?.Spec?.Ip?.IpAddress;
                        // Keeps a slot for a NIC without an address, so positions still follow the
                        // NIC order.
                        if (ip == null)
                            ip = string.Empty;

                        ipList.Add(ip?.ToString() ?? string.Empty);
                    }
                }
            }
            catch
            {
            }

            ipAddresses = ipList.ToArray();
        }

        /// <summary>
        /// Property path names for host systems; All gathers five of these paths, and hostsystem is
        /// left out of it.
        /// </summary>
        public static class PropertyPaths
        {
            public const string hostsystem = "hostsystem";

            public static readonly string datastore = ElreRixServerPlugIn.DorviTia.mpPersoldcxzpmh;
            public static readonly string datastoreBrowser = ElreRixServerPlugIn.DorviTia.mpPersoldcxzpmb;
            public static readonly string network = ElreRixServerPlugIn.DorviTia.mpPersoldcxzpnr;
            public const string serviceSystem = "configManager.serviceSystem";
            public static readonly string vm = ElreRixServerPlugIn.DorviTia.mpPersoldcxzpoa;

            public static readonly string[] All = { datastore, datastoreBrowser, network, serviceSystem, vm };
        }
    }
}
