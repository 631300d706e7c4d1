namespace ElreRix
{
    /// <summary>
    /// Wraps one ObjectContent; every property getter reads its value from that object on each
    /// call, with nothing cached.
    /// </summary>
    public class ElreRixManagedEntity
    {
        public ObjectContent ManagedEntity { get; private set; }

        public ManagedObjectReference MoRef
        {
            // Throws NullReferenceException if the wrapper was built with a null ObjectContent.
            get { return ManagedEntity.obj; }
        }

        public ElreRixManagedEntity(ObjectContent managedEntity)
        {
            ManagedEntity = managedEntity;
        }

        public string Name { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(ManagedEntity, PropertyPaths.name); } }

        /// <summary>
        /// The path (ManagedObjectReference) to the parent of this entity.
        /// </summary>
        public ManagedObjectReference Parent { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference>(ManagedEntity, PropertyPaths.parent); } }

        public ManagedEntityStatus ConfigStatus { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedEntityStatus>(ManagedEntity, PropertyPaths.configStatus); } }

        /// <summary>
        /// custom values.
        /// </summary>
        public CustomFieldValue[] CustomValue { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<CustomFieldValue[]>(ManagedEntity, PropertyPaths.customValue); } }

        public ManagedEntityStatus OverallStatus { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedEntityStatus>(ManagedEntity, PropertyPaths.overallStatus); } }

        /// <summary>
        /// Paths here are top-level property names with no prefix, unlike the dotted paths in
        /// ElreRixDatacenter.
        /// </summary>
        public static class PropertyPaths
        {
            public static readonly string name = "name";

            /// <summary>
            /// The path (ManagedObjectReference) to the parent of this entity.
            /// </summary>
            public static readonly string parent = "parent";

            public static readonly string configStatus = "configStatus";

            /// <summary>
            /// custom values.
            /// </summary>
            public static readonly string customValue = "customValue";

            public static readonly string overallStatus = "overallStatus";

            /// <summary>
            /// All lists every path the getters above read, in the order they are declared.
            /// </summary>
            public static readonly string[] All = new[] {
                name, parent, configStatus, customValue, overallStatus
            };
        }
    }
}
