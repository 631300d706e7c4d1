/*
 * Names the stages of an operation's life; Unknown is zero, so a status that is never set reads as
 * Unknown.
 */
namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal enum OperationStatus
    {
        Unknown = 0,
        
        Queued = 1,
        
        Running = 2,
        
        Succeeded = 3,
        
        Failed = 4,
        
        Cancelled = 5,
    }
}
