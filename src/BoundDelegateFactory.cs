using System;
using System.Reflection.Emit;

/// <summary>
/// Binds one dynamic method to a target on each call to CreateDelegate.
/// </summary>
internal sealed class BoundDelegateFactory
{
	public BoundDelegateFactory(DynamicMethod method, Type delegateType)
	{
		this.method = method;
		this.delegateType = delegateType;
	}

	public Delegate CreateDelegate(object target)
	{
		return this.method.CreateDelegate(this.delegateType, target);
	}

	private DynamicMethod method;

	private Type delegateType;
}
