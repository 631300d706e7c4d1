/*
 * Wraps a datacenter's ObjectContent and reads its datastores, host folder, networks and VM folder
 * by path through ElreRixPropertyHelper, on top of the common entity properties. Config is the one
 * value held between calls: a config view built on first read over the same content.
 */
using System.Collections.Generic;

namespace ElreRix
{
    /// <summary>
    /// Its own paths, like the inherited ones such as name, are top-level properties of the
    /// datacenter.
    /// </summary>
    public class ElreRixDatacenter : ElreRixManagedEntity
    {
        /// <summary>
        /// Null until Config is first read, then reused by every later read.
        /// </summary>
        private ElreRixDatacenterConfigInfo _config;

        public ElreRixDatacenter(ObjectContent datacenterObject)
            : base(datacenterObject)
        {
        }

        /// <summary>
        /// Unlike the compute resource factory, this makes no type check: every element becomes a
        /// datacenter, in input order, and a null sequence gives an empty array.
        /// </summary>
        public static ElreRixDatacenter[] DatacentersFromObjectContents(IEnumerable<ObjectContent> objectContents)
        {
            var datacenters = new List<ElreRixDatacenter>();

            if (objectContents != null)
            {
                foreach (var objectContent in objectContents)
                {
                    var hostObject = new ElreRixDatacenter(objectContent);
                    datacenters.Add(hostObject);
                }
            }

            return datacenters.ToArray();
        }

        public ElreRixDatacenterConfigInfo Config
        {
            get
            {
                // The view wraps this same content, so its dotted path is looked up among the
                // datacenter's retrieved properties.
                if (_config == null)
                {
                    _config = new ElreRixDatacenterConfigInfo(ManagedEntity);
                }
                return _config;
            }
        }

        /// <summary>
        /// These four getters do no caching; each call asks the helper again.
        /// </summary>
        public ManagedObjectReference[] Datastore { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference[]>(ManagedEntity, PropertyPaths.datastore); } }

        public ManagedObjectReference HostFolder { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference>(ManagedEntity, PropertyPaths.hostFolder); } }

        public ManagedObjectReference[] Network { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference[]>(ManagedEntity, PropertyPaths.network); } }

        public ManagedObjectReference VMFolder { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference>(ManagedEntity, PropertyPaths.vmFolder); } }

        public static class PropertyPaths
        {
            /// <summary>
            /// The type name; nameof keeps each path below equal to its field name, so datastore is
            /// "datastore".
            /// </summary>
            public const string datacenter = "datacenter";

            public static readonly string datastore = nameof(datastore);
            public static readonly string hostFolder = nameof(hostFolder);
            public static readonly string network = nameof(network);
            public static readonly string vmFolder = nameof(vmFolder);

            /// <summary>
            /// All holds just these four paths, not the datacenter constant or the inherited paths
            /// such as name.
            /// </summary>
            public static readonly string[] All = new[] {
                datastore,
                hostFolder,
                network,
                vmFolder
            };
        }
    }
}
