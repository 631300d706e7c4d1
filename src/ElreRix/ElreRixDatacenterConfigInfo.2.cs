namespace ElreRix
{
    /// <summary>
    /// Reads config values from a datacenter's content. The name VirtualMachineObject is kept,
    /// though the object held is the datacenter.
    /// </summary>
    public class ElreRixDatacenterConfigInfo
    {
        /// <summary>
        /// The Datacenter as an ObjectContent that was used to initialize this ElreRixDatacenterConfigInfo
        /// </summary>
        public ObjectContent VirtualMachineObject { get; private set; }

        /// <summary>
        /// Creates a new ElreRixDatacenterConfigInfo used for creating this abstraction
        /// </summary>
        /// <param name="virtualMachineObject">The Datacenter (as an ObjectContent) which was retrieved</param>
        public ElreRixDatacenterConfigInfo(ObjectContent virtualMachineObject)
        {
            VirtualMachineObject = virtualMachineObject;
        }

        public static class PropertyPaths
        {
            /// <summary>
            /// Not in All, so it is never requested by itself.
            /// </summary>
            public const string datacenter = "datacenter"; // Fixed MOR name for datacentre
            public static readonly string defaultHardwareVersionKey = oxscy.qfsys(14409);

            /// <summary>
            /// Merge into the datacenter's retrieval spec, since this wrapper reads the
            /// datacenter's content.
            /// </summary>
            public static readonly string[] All =
            {
                defaultHardwareVersionKey
            };
        }

#region Properties
        
        /// <summary>
        /// Null when the path was not retrieved.
        /// </summary>
        public string DefaultHardwareVersionKey { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.defaultHardwareVersionKey); } }

#endregion Properties
    }
}
