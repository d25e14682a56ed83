namespace com.tencent.tplay.comm
{
	using System.Text.RegularExpressions;

	/// <summary>
	/// Turns the HTML of a news text into the markup a UILabel shows: line breaks and paragraphs
	/// become new lines, links become [url=...] (which UILabel.GetUrlAtPosition finds), font colours
	/// become [rrggbb]...[-], bold, italic and underline their [b], [i], [u], and other tags are
	/// dropped. Common entities are decoded.
	/// </summary>
	public class RichText
	{
		public static void convertToRichText( ref string strText )
		{
			if( string.IsNullOrEmpty( strText ) )
			{
				return;
			}
			string s = strText.Replace( "\r\n", "\n" );
			s = Regex.Replace( s, @"<\s*br\s*/?\s*>", "\n", RegexOptions.IgnoreCase );
			s = Regex.Replace( s, @"<\s*/\s*p\s*>", "\n", RegexOptions.IgnoreCase );
			s = Regex.Replace( s, "<\\s*a\\s[^>]*href\\s*=\\s*[\"']?([^\"'\\s>]+)[\"']?[^>]*>", "[url=$1][u]", RegexOptions.IgnoreCase );
			s = Regex.Replace( s, @"<\s*/\s*a\s*>", "[/u][/url]", RegexOptions.IgnoreCase );
			s = Regex.Replace( s, "<\\s*font\\s[^>]*color\\s*=\\s*[\"']?#?([0-9a-fA-F]{6})[\"']?[^>]*>", "[$1]", RegexOptions.IgnoreCase );
			s = Regex.Replace( s, @"<\s*/\s*font\s*>", "[-]", RegexOptions.IgnoreCase );
			s = Regex.Replace( s, @"<\s*(/?)\s*(b|i|u)\s*>", delegate( Match m ) { return "[" + m.Groups[ 1 ].Value + m.Groups[ 2 ].Value.ToLowerInvariant() + "]"; }, RegexOptions.IgnoreCase );
			s = Regex.Replace( s, @"<\s*(/?)\s*strong\s*>", "[$1b]", RegexOptions.IgnoreCase );
			s = Regex.Replace( s, @"<[^>]*>", string.Empty );
			s = s.Replace( "&nbsp;", " " ).Replace( "&lt;", "<" ).Replace( "&gt;", ">" ).Replace( "&quot;", "\"" ).Replace( "&#39;", "'" ).Replace( "&amp;", "&" );
			strText = s;
		}
	}
}
