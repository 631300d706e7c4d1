/*
 * Adds nothing to its base; used for non-"ComputeResource" type names.
 */
namespace ElreRix
{
    public class ElreRixClusterComputeResource : ElreRixComputeResource
    {
        public ElreRixClusterComputeResource(ObjectContent managedEntity)
            : base(managedEntity)
        {
        }
    }
}
