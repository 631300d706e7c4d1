/*
 * Holds a major and minor number as two public ints, both zero by default.
 */
namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal struct VersionPair
    {
        public int Major;

        public int Minor;
    }
}
