// Stand-in for NGUI's NGUIText (the game's UI plug-in): the label markup ([rrggbb], [-], [url=..], [b] ...) rules.
using System.Text;
using UnityEngine;

public static class NGUIText
{
	// Whether labels read markup in their text.
	public static bool encoding = true;

	static readonly string[] Plain = { "[-]", "[b]", "[/b]", "[i]", "[/i]", "[u]", "[/u]", "[s]", "[/s]",
		"[sub]", "[/sub]", "[sup]", "[/sup]", "[c]", "[/c]", "[/url]" };

	// Length of the markup tag that starts at index, or 0 when none does.
	internal static int TagLength(string text, int index)
	{
		if (text[index] != '[') return 0;
		for (int i = 0; i < Plain.Length; i++)
			if (string.CompareOrdinal(text, index, Plain[i], 0, Plain[i].Length) == 0) return Plain[i].Length;
		int close = text.IndexOf(']', index + 1);
		if (close < 0) return 0;
		int inner = close - index - 1;
		if (string.CompareOrdinal(text, index, "[url=", 0, 5) == 0) return close - index + 1;
		if ((inner == 6 || inner == 8) && IsHex(text, index + 1, inner)) return close - index + 1;
		return 0;
	}

	static bool IsHex(string text, int offset, int count)
	{
		if (offset + count > text.Length) return false;
		for (int i = offset; i < offset + count; i++)
			if (!System.Uri.IsHexDigit(text[i])) return false;
		return true;
	}

	// The text as it shows: markup removed and escaped brackets ("[[]") turned back into '['.
	public static string StripSymbols(string text)
	{
		if (text == null) return null;
		StringBuilder sb = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; )
		{
			if (string.CompareOrdinal(text, i, "[[]", 0, 3) == 0) { sb.Append('['); i += 3; continue; }
			int tag = TagLength(text, i);
			if (tag > 0) { i += tag; continue; }
			sb.Append(text[i++]);
		}
		return sb.ToString();
	}

	// Makes every '[' show as itself, so the text cannot open markup.
	public static string EscapeSymbols(string text)
	{
		return text == null ? null : text.Replace("[", "[[]");
	}

	// Reads RRGGBB (and AA when two more hex digits follow) at offset.
	public static Color ParseColor(string text, int offset)
	{
		if (!IsHex(text, offset, 6)) return Color.white;
		float a = IsHex(text, offset + 6, 2) ? Hex(text, offset + 6) : 1f;
		return new Color(Hex(text, offset), Hex(text, offset + 2), Hex(text, offset + 4), a);
	}

	static float Hex(string text, int offset)
	{
		return System.Convert.ToInt32(text.Substring(offset, 2), 16) / 255f;
	}
}
