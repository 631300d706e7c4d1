/*
 * Wraps property retrieval results as compute resources, picking the wrapper class for each result
 * from its managed object's type name.
 */
using System.Collections.Generic;

namespace ElreRix
{
    public class ElreRixComputeResource : ElreRixManagedEntity
    {
        public ElreRixComputeResource(ObjectContent managedEntity)
            : base(managedEntity)
        {
        }

        /// <summary>
        /// Keeps input order and wraps every element; nothing is filtered or deduplicated.
        /// </summary>
        public static ElreRixComputeResource[] FromObjectContents(IEnumerable<ObjectContent> objectContents)
        {
            var computeResources = new List<ElreRixComputeResource>();
            // A null sequence gives an empty array, not null.
            if (objectContents != null)
            {
                foreach (var objectContent in objectContents)
                {
                    // Each element needs a non-null obj, since its type is read directly.
                    var moTypeName = objectContent.obj.type;
                    // Only the exact type name "ComputeResource" gets the base wrapper; every
                    // other type name becomes a ElreRixClusterComputeResource.
                    if (moTypeName == "ComputeResource")
                    {
                        computeResources.Add(new ElreRixComputeResource(objectContent));
                    }
                    else
                    {
                        computeResources.Add(new ElreRixClusterComputeResource(objectContent));
                    }
                }
            }
            return computeResources.ToArray();
        }
    }
}
