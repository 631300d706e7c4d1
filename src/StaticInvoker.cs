using System;

/// <summary>
/// Wraps a delegate created without a bound target, so the instance argument is never used.
/// </summary>
internal sealed class StaticInvoker : gssim
{
	public long tbjsn
	{
		get
		{
			return this.id;
		}
		set
		{
			this.id = value;
		}
	}

	public bool tbjsl
	{
		get
		{
			return true;
		}
	}

	public bool tbjsm
	{
		get
		{
			return this.flag;
		}
		set
		{
			this.flag = value;
		}
	}

	public StaticInvoker(Delegate target, bool flag)
	{
		this.target = target;
		this.tbjsm = flag;
	}

	public object brjil(object instance, object[] arguments)
	{
		// DynamicInvoke wraps exceptions thrown by the target in TargetInvocationException.
		return this.target.DynamicInvoke(arguments);
	}

	private Delegate target;

	private long id;

	private bool flag;
}
