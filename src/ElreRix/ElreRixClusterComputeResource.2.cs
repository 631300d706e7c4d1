/*
 * Cluster variant of the compute-resource wrapper, adding nothing beyond the base constructor.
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
