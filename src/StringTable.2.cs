using System.Collections.Generic;
using System.IO;
using System.Reflection;

#nullable enable
/// <summary>
/// Reads all entries from one embedded resource on first use and serves them by integer id.
/// </summary>
internal sealed class StringTable
{
	public static string Get(int id)
	{
		return StringTable.Store.Instance.Lookup(id);
	}

	public static string DecodeName(int key)
	{
		// Each character is XORed with 120 and the key, so the same key gives the same name on
		// every call.
		char[] array = "\u001E-\u0013-".ToCharArray();
		int num = array.Length;
		while ((num -= 1) >= 0)
		{
			array[num] = (char)(array[num] ^ 120 ^ key);
		}

		return new string(array);
	}

	private delegate string NameDecoder(int key);

	private sealed class Store
	{
		private static readonly StringTable.NameDecoder decodeName = new StringTable.NameDecoder(StringTable.DecodeName);

		public static readonly StringTable.Store Instance = new StringTable.Store();

		private Dictionary<int, string> strings;

		private Store()
		{
			// The resource stream is passed through vxjcn.hjdys before reading.
			Stream stream = vxjcn.hjdys(Assembly.GetExecutingAssembly().GetManifestResourceStream(StringTable.Store.decodeName(0)));
			long length = stream.Length;
			BinaryReader binaryReader = new BinaryReader(stream);
			this.strings = new Dictionary<int, string>();
			while (stream.Position < length)
			{
				// The id is the entry's start offset plus 51, XORed with 7311. Ids passed to Get
				// must be built the same way; an unknown id throws KeyNotFoundException.
				this.strings.Add(((int)stream.Position + 51) ^ 7311, binaryReader.ReadString());
			}
		}

		public string Lookup(int id)
		{
			return this.strings[id];
		}
	}
}
