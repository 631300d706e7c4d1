namespace ElreRix
{
    /// <summary>
    /// Base wrapper over one retrieved ObjectContent. It holds no copy of the values: every
    /// property reads the stored content on each access.
    /// </summary>
    public class ElreRixManagedEntity
    {
        /// <summary>
        /// The ManagedObject as an ObjectContent that was used to initialize this ElreRixManagedEntity
        /// </summary>
        public ObjectContent ManagedEntity { get; private set; }

        /// <summary>
        /// The MoRef (Managed Object Reference) which can be used to retrieve this ElreRixManagedEntity
        /// </summary>
        public ManagedObjectReference MoRef { get { return ManagedEntity.obj; } }

        /// <summary>
        /// Creates a new ElreRixManagedEntity used for creating this abstraction
        /// </summary>
        /// <param name="managedEntity">The ElreRixManagedEntity (as an ObjectContent) which was retrievede</param>
        public ElreRixManagedEntity(ObjectContent managedEntity)
        {
            // Stored as given, null included; MoRef and every property then dereference it, so a
            // null here fails only on first read.
            ManagedEntity = managedEntity;
        }

        /// <summary>
        /// Property names to request when retrieving this entity. A property left out of the
        /// request reads back as its default, not as an error.
        /// </summary>
        public static class PropertyPaths
        {
            public static readonly string name = oxscy.qfsys(14674);
            public static readonly string parent = oxscy.qfsys(14765);
            public static readonly string configStatus = oxscy.qfsys(14779);
            public static readonly string customValue = oxscy.qfsys(14817);
            public static readonly string overallStatus = oxscy.qfsys(14837);

            /// <summary>
            /// Pass this set in the retrieval spec so every property below has data; adding a
            /// property means adding its path here too.
            /// </summary>
            public static readonly string[] All =
            {
                name, parent, configStatus, customValue, overallStatus
            };
        }

#region Properties

        /// <summary>
        /// The <see cref="ManagedEntity.name"/> property
        /// </summary>
        public string Name { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(ManagedEntity, PropertyPaths.name); } }
        /// <summary>
        /// Null when the parent was not retrieved or is absent.
        /// </summary>
        public ManagedObjectReference Parent { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference>(ManagedEntity, PropertyPaths.parent); } }
        /// <summary>
        /// An unretrieved status reads as the enum's default value, which can't be told apart from
        /// a real status of that value.
        /// </summary>
        public ManagedEntityStatus ConfigStatus { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedEntityStatus>(ManagedEntity, PropertyPaths.configStatus); } }
        public CustomFieldValue[] CustomValue { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<CustomFieldValue[]>(ManagedEntity, PropertyPaths.customValue); } }
        public ManagedEntityStatus OverallStatus { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedEntityStatus>(ManagedEntity, PropertyPaths.overallStatus); } }

#endregion Properties
    }
}
