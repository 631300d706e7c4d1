/// <summary>
/// Serves strings by integer key from an embedded resource that the nested Table singleton reads
/// once, on first use. The resource name comes from DecodeResourceName(0), and the stream passes
/// through xsjrv.lwhrc. Each length-prefixed string is then stored under a key derived from its
/// byte offset.
/// </summary>
internal sealed class StringTable
{
	private delegate string ResourceNameDecoder(int key);

	private sealed class Table
	{
		private static readonly ResourceNameDecoder decoder;

		public static readonly Table Instance;

		private System.Collections.Generic.Dictionary<int, string> strings;

		static Table()
		{
			decoder = DecodeResourceName;
			Instance = new Table();
		}

		private Table()
		{
			System.IO.Stream manifestResourceStream = xsjrv.lwhrc(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(decoder(0)));
			long num = manifestResourceStream.Length;
			System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(manifestResourceStream);
			strings = new System.Collections.Generic.Dictionary<int, string>();
			while (manifestResourceStream.Position < num)
			{
				// The key uses the offset before the read, as (offset + 12) ^ 24332; the string at
				// offset 0 gets 12 ^ 24332 = 24320.
				strings.Add(((int)manifestResourceStream.Position + 12) ^ 24332, binaryReader.ReadString());
			}
		}

		public string Get(int key)
		{
			// A key that matches no string offset throws KeyNotFoundException.
			return strings[key];
		}
	}

	public static string Get(int key)
	{
		return Table.Instance.Get(key);
	}

	/// <summary>
	/// XORs each character of the fixed string with 0x79 and with key, working from last to first.
	/// </summary>
	public static string DecodeResourceName(int key)
	{
		char[] array = ",\u000f\u000f6\u001b".ToCharArray();
		int num = array.Length;
		while (--num >= 0)
		{
			array[num] = (char)(array[num] ^ 0x79 ^ key);
		}
		return new string(array);
	}
}
