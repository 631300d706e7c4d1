/// <summary>
/// Holds one dynamic method and one delegate type, so that each later call can bind that method to
/// a given target object.
/// </summary>
internal sealed class DelegateFactory
{
	private System.Reflection.Emit.DynamicMethod method;

	private System.Type delegateType;

	public DelegateFactory(System.Reflection.Emit.DynamicMethod method, System.Type delegateType)
	{
		this.method = method;
		this.delegateType = delegateType;
	}

	public System.Delegate CreateDelegate(object target)
	{
		return method.CreateDelegate(delegateType, target);
	}
}
