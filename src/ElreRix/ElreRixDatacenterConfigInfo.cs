/*
 * Reads datacenter configuration from an ObjectContent by dotted path, each path being the
 * datacenter prefix joined to the field name.
 */
namespace ElreRix
{
    public class ElreRixDatacenterConfigInfo
    {
        public ObjectContent VirtualMachineObject { get; private set; }

        public ElreRixDatacenterConfigInfo(ObjectContent virtualMachineObject)
        {
            VirtualMachineObject = virtualMachineObject;
        }

        /// <summary>
        /// Reads "datacenter.defaultHardwareVersionKey"; ElreRixDatacenter.Config passes the
        /// datacenter's own ObjectContent here.
        /// </summary>
        public string DefaultHardwareVersionKey { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.defaultHardwareVersionKey); } }

        public static class PropertyPaths
        {
            public const string datacenter = "datacenter";

            /// <summary>
            /// The interpolation joins "datacenter", a dot and the nameof text, so renaming this
            /// field changes the path.
            /// </summary>
            public static readonly string defaultHardwareVersionKey = $"{datacenter}.{nameof(defaultHardwareVersionKey)}";

            /// <summary>
            /// There is only one path, so All has a single entry.
            /// </summary>
            public static readonly string[] All = new[] {
                defaultHardwareVersionKey
            };
        }
    }
}
