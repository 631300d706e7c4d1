/*
 * Names the two endpoint schemes; the default value 0 matches neither member.
 */
namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal enum EndpointProtocol
    {
        Http = 1,
        
        Https = 2,
    }
}
