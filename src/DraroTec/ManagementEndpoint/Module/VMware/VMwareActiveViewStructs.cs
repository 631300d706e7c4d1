/*
 * Declares plain data shapes with no behavior: kind enums, a value tagged with its kind, a
 * callable-member contract, and a start-plus-length range.
 */
namespace DraroTec.ManagementEndpoint.Module.VMware
{
	internal enum OperationKind
	{
		None,
		Load,
		Store,
		Call,
		Create,
		Return
	}
	internal enum MemberFlags
	{
		None,
		Static,
		Instance,
		/// <summary>
		/// Virtual is 4, so Static, Instance and Virtual are distinct bits (1, 2, 4), though the
		/// enum has no Flags attribute.
		/// </summary>
		Virtual = 4
	}
	internal enum ValueKind
	{
		Null,
		Integer,
		Object,
		Array
	}
	internal struct TaggedValue
	{
		public ValueKind Kind;

		public object Value;
	}
	internal enum BindingMode
	{
		ByValue = 1,
		ByReference = 2
	}
	internal interface IMemberInvoker
	{
		long Token { get; }

		bool IsStatic { get; }

		bool HasReturnValue { get; }

		object Invoke(object target, object[] arguments);
	}
	internal struct SegmentRange
	{
		public int Start;

		public int Length;
	}
}
