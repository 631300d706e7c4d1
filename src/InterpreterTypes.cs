/*
 * Declares the shared enums and small structs: value flags with a kind packed in the low bits,
 * value kind codes, handler kinds, access modes, slots holding a boxed value, an invoker contract
 * and index ranges.
 */
using System;

[Flags]
internal enum ValueFlags
{
	/// <summary>
	/// The mask covers the low three bits, so ANDing with it yields KindNone through Kind6, while
	/// Flag1 upward start at 0x10 and never overlap a kind.
	/// </summary>
	KindMask = 7,
	KindNone = 0,
	Kind1 = 1,
	Kind2 = 2,
	Kind3 = 3,
	Kind4 = 4,
	Kind5 = 5,
	Kind6 = 6,
	Flag1 = 0x10,
	Flag2 = 0x20,
	Flag3 = 0x40,
	Flag4 = 0x80,
	Flag5 = 0x100,
	Flag6 = 0x200
}

internal enum ValueKind : byte
{
	None,
	Boolean,
	Char,
	SByte,
	Byte,
	Int16,
	UInt16,
	Int32,
	UInt32,
	Int64,
	UInt64,
	Single,
	Double,
	String,
	Object,
	IntPtr,
	UIntPtr
}

internal enum HandlerKind
{
	None,
	Catch,
	Filter,
	Finally,
	Fault,
	FilterHandler
}

internal enum AccessMode
{
	None,
	Read,
	Write,
	/// <summary>
	/// Read, Write and Execute each use a distinct bit.
	/// </summary>
	Execute = 4
}

internal enum SlotKind
{
	Empty = 0,
	Value = 1,
	Reference = 2,
	Handler = 3
}

internal struct Slot
{
	public SlotKind Kind;

	public object Value;
}

internal enum BranchDirection
{
	Forward = 1,
	Backward = 2
}

internal interface IInvoker
{
	long Token
	{
		get;
	}

	bool IsStatic
	{
		get;
	}

	bool HasReturn
	{
		get;
	}

	object Invoke(object target, object[] arguments);
}

internal struct IndexRange
{
	public int Start;

	public int Length;
}
