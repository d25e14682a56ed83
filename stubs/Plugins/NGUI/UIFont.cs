// Stand-in for NGUI's UIFont (the game's UI plug-in): a bitmap font's size and its symbols.
using System.Collections.Generic;
using UnityEngine;

public class UIFont : MonoBehaviour
{
	public UIAtlas atlas;
	public int defaultSize = 16;
	public float pixelSize = 1f;
	public List<BMSymbol> symbols = new List<BMSymbol>();

	// The longest symbol whose sequence starts the text at offset, or null.
	public BMSymbol MatchSymbol(string text, int offset, int textLength)
	{
		BMSymbol best = null;
		foreach (BMSymbol s in symbols)
		{
			int n = s.length;
			if (n == 0 || offset + n > textLength || (best != null && n <= best.length)) continue;
			if (string.CompareOrdinal(text, offset, s.sequence, 0, n) == 0 && s.Validate(atlas)) best = s;
		}
		return best;
	}
}
