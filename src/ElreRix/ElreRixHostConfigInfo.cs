/*
 * Reads a host's network, product and option settings from its ObjectContent by paths under the
 * config prefix, through ElreRixPropertyHelper.
 */
namespace ElreRix
{
    public class ElreRixHostConfigInfo
    {
        public ObjectContent HostObject { get; private set; }

        public ElreRixHostConfigInfo(ObjectContent hostObject)
        {
            HostObject = hostObject;
        }

        /// <summary>
        /// No caching: each getter asks the helper on every call.
        /// </summary>
        public HostNetworkInfo Network { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<HostNetworkInfo>(HostObject, PropertyPaths.network); } }
        public AboutInfo Product { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<AboutInfo>(HostObject, PropertyPaths.product); } }
        public OptionValue[] Option { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<OptionValue[]>(HostObject, PropertyPaths.option); } }

        public static class PropertyPaths
        {
            public const string config = "config";

            /// <summary>
            /// Built from the prefix and the field name: "config" plus "network" gives
            /// "config.network".
            /// </summary>
            public static readonly string network = $"{config}.{nameof(network)}";
            public static readonly string product = $"{config}.{nameof(product)}";
            public static readonly string option = $"{config}.{nameof(option)}";

            /// <summary>
            /// All lists the three dotted paths in field order, without the bare config prefix.
            /// </summary>
            public static readonly string[] All = new[] {
                network,
                product,
                option
            };
        }
    }
}
