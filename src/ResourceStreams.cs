using System;
using System.IO;


internal sealed class ResourceStreams
{
  /// <summary>
  /// A missing resource stream is rejected here rather than passed on as null.
  /// </summary>
  internal static Stream Unwrap(Stream stream) {
    if (stream == null) {
      throw new InvalidOperationException("babel e2");
    }

    return vxjcn.hjdys(stream);
  }
}
