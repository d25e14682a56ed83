/// <summary>
/// An extension that XORs each UTF-8 byte of the string with the key's characters, cycling through
/// the key, and decodes the result as UTF-8.
/// </summary>
public static class StringHelper
{
	public static string Formats(this string self, string str)
	{
		if (self == string.Empty) return string.Empty;
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(self);
		byte[] newBytes = new byte[bytes.Length];
		for (int i = 0; i < bytes.Length; i++)
			newBytes[i] = (byte) (bytes[i] ^ (byte)str[i % str.Length]);
		return System.Text.Encoding.UTF8.GetString(newBytes);
	}
}
