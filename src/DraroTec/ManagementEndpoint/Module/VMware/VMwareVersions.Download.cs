namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal sealed partial class VMwareVersions
    {
    }
}
