/// <summary>
/// Wraps a finished delegate as an xsjri and invokes it late-bound with the supplied arguments; the
/// instance argument to lwhrh is ignored, and ikojn is always true.
/// </summary>
internal sealed class DelegateInvoker : xsjri
{
	private System.Delegate target;

	private long value;

	private bool flag;

	public long ikokf
	{
		get
		{
			return value;
		}
		set
		{
			this.value = value;
		}
	}

	public bool ikojn
	{
		get
		{
			return true;
		}
	}

	public bool ikojo
	{
		get
		{
			return flag;
		}
		set
		{
			flag = value;
		}
	}

	public DelegateInvoker(System.Delegate target, bool flag)
	{
		this.target = target;
		ikojo = flag;
	}

	public object lwhrh(object instance, object[] arguments)
	{
		return target.DynamicInvoke(arguments);
	}
}
