using System.Collections.Generic;
using System.IO;
using System.Reflection;

/// <summary>
/// Strings are looked up by an integer key in a table read from an embedded resource.
/// </summary>
internal sealed class EncryptedStrings
{
	public static string Get(int offset)
	{
		return EncryptedStrings.StringTable.Instance.Get(offset);
	}

	public static string DecodeResourceName(int key)
	{
		char[] array = "ðÇÅôó".ToCharArray();
		int num = array.Length;
		while (--num >= 0)
		{
			// Characters are XORed from last to first with 134 and the key. The same XOR applied
			// again restores the input.
			array[num] = (char)(array[num] ^ 134 ^ key);
		}
		return new string(array);
	}

	private sealed class StringTable
	{
		/// <summary>
		/// The decoder must be assigned before Instance is constructed, because the constructor
		/// calls it.
		/// </summary>
		static StringTable()
		{
			EncryptedStrings.StringTable.resourceNameDecoder = new EncryptedStrings.NameDecoder(EncryptedStrings.DecodeResourceName);
			EncryptedStrings.StringTable.Instance = new EncryptedStrings.StringTable();
		}

		private StringTable()
		{
			Stream stream = gssja.brjig(Assembly.GetExecutingAssembly().GetManifestResourceStream(EncryptedStrings.StringTable.resourceNameDecoder(0)));
			BinaryReader br = new BinaryReader(stream);
			long length = stream.Length;
			this.strings = new Dictionary<int, string>();
			while (stream.Position < length)
			{
				// Each string's key is derived from its starting byte position, (position + 57) ^
				// 16493. Keys are therefore unique, and Dictionary.Add throws on any duplicate.
				this.strings.Add(((int)stream.Position + 57) ^ 16493, br.ReadString());
			}
		}

		public string Get(int offset)
		{
			// An unknown key throws KeyNotFoundException.
			return this.strings[offset];
		}

		private static readonly EncryptedStrings.NameDecoder resourceNameDecoder;

		public static readonly EncryptedStrings.StringTable Instance;

		private Dictionary<int, string> strings;
	}

	private delegate string NameDecoder(int key);
}
