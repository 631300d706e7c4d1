/*
 * Lists access rights as distinct bit values (1, 2, 4), so they combine bitwise; None is zero.
 */
namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal enum AccessMode
    {
        None = 0,
        
        Read = 1,
        
        Write = 2,

        Execute = 4,
    }
}
