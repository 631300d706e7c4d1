/*
 * Wraps retrieved ObjectContent entries as compute-resource objects, using the cluster subclass
 * when an entry's reference type matches one fixed type string.
 */
namespace ElreRix
{
    using System.Linq;
    using System.Collections.Generic;

    public class ElreRixComputeResource : ElreRixManagedEntity
    {
        public ElreRixComputeResource(ObjectContent managedEntity)
            : base(managedEntity)
        {
        }

        public static ElreRixComputeResource[] FromObjectContents(IEnumerable<ObjectContent> objectContents)
        {
            var rtn = new List<ElreRixComputeResource>();

            // A null or empty sequence gives an empty array, never null.
            if (objectContents != null)
            {
                foreach (var objectContent in objectContents)
                {
                    var type = objectContent.obj.type;
                    // Ordinal, case-sensitive match; every other type becomes a plain
                    // ElreRixComputeResource, kept in input order.
                    if (type == oxscy.qfsys(15044))
                        rtn.Add(new ElreRixClusterComputeResource(objectContent));
                    else
                        rtn.Add(new ElreRixComputeResource(objectContent));
                }
            }

            return rtn.ToArray();
        }
    }
}
