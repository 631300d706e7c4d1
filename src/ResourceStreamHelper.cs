/// <summary>
/// Throws for a null resource stream; otherwise returns what xsjrv.lwhrc yields for it.
/// </summary>
internal sealed class ResourceStreamHelper
{
	internal static System.IO.Stream Unwrap(System.IO.Stream stream)
	{
		if (stream == null)
		{
			throw new System.InvalidOperationException("babel e2");
		}
		return xsjrv.lwhrc(stream);
	}
}
