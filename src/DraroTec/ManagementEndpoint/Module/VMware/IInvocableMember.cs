/*
 * Describes a callable member by its identifier, static flag and availability, with one method to
 * invoke it.
 */
namespace DraroTec.ManagementEndpoint.Module.VMware
{
	interface IInvocableMember
	{
		long Identifier
		{
			get;
		}
		bool IsStatic
		{
			get;
		}
		bool IsAvailable
		{
			get;
		}
		object Invoke(object instance, object[] arguments);
	}
}
