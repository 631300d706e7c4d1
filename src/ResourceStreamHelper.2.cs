using System;
using System.IO;

internal sealed class ResourceStreamHelper
{
	internal static Stream Open(Stream stream)
	{
		// A missing resource fails here with an explicit message instead of later inside the
		// stream wrapper.
		if (stream == null)
		{
			throw new InvalidOperationException("babel e2");
		}
		return gssja.brjig(stream);
	}
}
