/*
 * Bundles two integers, a state and a connection id, as one value type.
 */
namespace DraroTec.ManagementEndpoint.Module.VMware
{
	struct ConnectionReference
	{
		public int State;
		public int ConnectionId;
	}
}
