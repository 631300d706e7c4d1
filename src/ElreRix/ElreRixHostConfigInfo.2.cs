namespace ElreRix
{
    /// <summary>
    /// Reads host configuration values from a host object's retrieved content.
    /// </summary>
    public class ElreRixHostConfigInfo
    {
        /// <summary>
        /// The HostSystem as an ObjectContent that was used to initialize this ElreRixHostConfigInfo
        /// </summary>
        public ObjectContent HostObject { get; private set; }

        /// <summary>
        /// Creates a new ElreRixHostConfigInfo used for creating this abstraction
        /// </summary>
        /// <param name="hostObject">The Host (as an ObjectContent) which was retrievede</param>
        public ElreRixHostConfigInfo(ObjectContent hostObject)
        {
            HostObject = hostObject;
        }

        public static class PropertyPaths
        {
            /// <summary>
            /// Parent property name; not in All, so only the listed sub-paths are requested.
            /// </summary>
            public const string config = "config";
            public static readonly string network = oxscy.qfsys(14535);
            public static readonly string product = oxscy.qfsys(16184);
            public static readonly string option = oxscy.qfsys(16143);

            /// <summary>
            /// Each path must be in the retrieval spec, otherwise its property below reads as its
            /// default.
            /// </summary>
            public static readonly string[] All =
            {
                network, product, option
            };
        }

#region Properties
        /// <summary>
        /// Null when the network path was not retrieved.
        /// </summary>
        public HostNetworkInfo Network { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<HostNetworkInfo>(HostObject, PropertyPaths.network); } }
        public AboutInfo Product { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<AboutInfo>(HostObject, PropertyPaths.product); } }
        /// <summary>
        /// Null rather than empty when no options were retrieved.
        /// </summary>
        public OptionValue[] Option { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<OptionValue[]>(HostObject, PropertyPaths.option); } }
#endregion
    }
}
