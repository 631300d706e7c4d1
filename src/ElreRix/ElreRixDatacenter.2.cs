/*
 * Wraps one retrieved datacenter ObjectContent and reads its datastore, host-folder, network and
 * VM-folder values out of that content by property path. DatacentersFromObjectContents builds one
 * wrapper per retrieved entry, and Config reuses the same content, so its paths need requesting
 * alongside PropertyPaths.All.
 */
namespace ElreRix
{
    using System.Linq;
    using System.Collections.Generic;

    public class ElreRixDatacenter : ElreRixManagedEntity
    {
        public ElreRixDatacenter(ObjectContent datacenterObject) : base(datacenterObject)
        {
        }

        /// <summary>
        /// Keeps input order; a null or empty sequence gives an empty array, never null.
        /// </summary>
        public static ElreRixDatacenter[] DatacentersFromObjectContents(IEnumerable<ObjectContent> objectContents)
        {
            var rtn = new List<ElreRixDatacenter>();
            if (objectContents != null)
            {
                foreach (var objectContent in objectContents)
                {
                    var datacenter = new ElreRixDatacenter(objectContent);
                    rtn.Add(datacenter);
                }
            }
            return rtn.ToArray();
        }

        /// <summary>
        /// Cache for Config, null until first read.
        /// </summary>
        ElreRixDatacenterConfigInfo config;
        public static class PropertyPaths
        {
            /// <summary>
            /// Not listed in All, so requesting All never asks for this name.
            /// </summary>
            public const string datacenter = "datacenter"; // Fixed MOR name for datacentre
            public static readonly string datastore = oxscy.qfsys(14368);
            public static readonly string hostFolder = oxscy.qfsys(14348);
            public static readonly string network = oxscy.qfsys(14359);
            public static readonly string vmFolder = oxscy.qfsys(14367);

            /// <summary>
            /// Config's own paths are not included; request
            /// ElreRixDatacenterConfigInfo.PropertyPaths.All as well or DefaultHardwareVersionKey
            /// reads as null.
            /// </summary>
            public static readonly string[] All =
                          {
                             datastore, hostFolder, network, vmFolder
                          };
        }

#region Properties

        public ElreRixDatacenterConfigInfo Config
        {
            get
            {
                // Built once on first access over ManagedEntity and reused afterwards, so it sees
                // only the properties fetched with this datacenter.
                if(config == null)
                    config = new ElreRixDatacenterConfigInfo(ManagedEntity);
                return config;
            }
        }
        /// <summary>
        /// These getters, unlike Config, hold no cache: each access reads ManagedEntity again
        /// through ElreRixPropertyHelper using the path fields above.
        /// </summary>
        public ManagedObjectReference[] Datastore { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference[]>(ManagedEntity, PropertyPaths.datastore); } }
        public ManagedObjectReference HostFolder { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference>(ManagedEntity, PropertyPaths.hostFolder); } }
        public ManagedObjectReference Network { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference>(ManagedEntity, PropertyPaths.network); } }
        public ManagedObjectReference VMFolder { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference>(ManagedEntity, PropertyPaths.vmFolder); } }
        
#endregion Properties
    }
}
