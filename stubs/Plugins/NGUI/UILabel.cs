// Stand-in for NGUI's UILabel (the game's UI plug-in): keeps its text and lays it out in lines to size itself; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	public delegate BMSymbol SymbolLookup(string text, int index, int textLength);
	public delegate void SymbolPlaced(float x, float y, int textIndex);
	public delegate void FillCallback();

	// Switched by the server: whether the game's label fixes are on.
	public static bool G_IsBugRepair;

	public UIFont bitmapFont;
	public Font trueTypeFont;
	public Color effectColor = Color.black;
	public bool applyGradient;
	public Color gradientTop = Color.white;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
	public float symbolScale = 1f;
	public float symbolSpacingX;

	// Asked at each character whether a symbol starts there; told where each symbol lands.
	public SymbolLookup GetSymbolEx;
	public SymbolPlaced SymbolOffset;
	// Called once the label's geometry is filled.
	public FillCallback OnFillSymbol;

	public readonly UIGeometry geometry = new UIGeometry();

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] int mSpacingY;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
	Vector2 mPrinted;
	readonly List<Glyph> mGlyphs = new List<Glyph>();

	struct Glyph { public Rect rect; public string url; }

	// A copy lays its text out again.
	void Awake()
	{
		MarkAsChanged();
	}

	public string text
	{
		get { return mText; }
		set { string v = value ?? ""; if (v != mText) { mText = v; MarkAsChanged(); } }
	}

	public int fontSize { get { return mFontSize; } set { mFontSize = Mathf.Max(value, 1); MarkAsChanged(); } }
	public int spacingY { get { return mSpacingY; } set { mSpacingY = value; MarkAsChanged(); } }
	public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; MarkAsChanged(); } }

	// Size of the laid-out text.
	public Vector2 printedSize { get { return mPrinted; } }

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mOverflow == Overflow.ResizeFreely) MarkAsChanged();
	}

	// The url of the [url=...] link under a world position, or null.
	public string GetUrlAtPosition(Vector3 worldPos)
	{
		Vector3 p = transform.InverseTransformPoint(worldPos);
		foreach (Glyph g in mGlyphs)
			if (g.rect.Contains(new Vector2(p.x, p.y))) return g.url;
		return null;
	}

	// Lays the text out again: wraps it at the width (unless resizing freely) and resizes as the overflow says.
	protected override void MarkAsChanged()
	{
		float lineHeight = mFontSize + mSpacingY;
		float x = 0f, y = 0f, widest = 0f;
		bool wrap = mOverflow != Overflow.ResizeFreely;
		string url = null;
		var placed = new List<Glyph>();
		for (int i = 0; i < mText.Length; )
		{
			char ch = mText[i];
			if (NGUIText.encoding && ch == '[')
			{
				if (string.CompareOrdinal(mText, i, "[[]", 0, 3) == 0) i += 2;
				else
				{
					int tag = NGUIText.TagLength(mText, i);
					if (tag > 0)
					{
						if (tag > 6 && mText[i + 1] == 'u') url = mText.Substring(i + 5, tag - 6);
						else if (mText[i + 1] == '/' && mText[i + 2] == 'u' && mText[i + 3] == 'r') url = null;
						i += tag;
						continue;
					}
				}
			}
			if (ch == '\n') { x = 0f; y += lineHeight; i++; continue; }
			int length = 1;
			float advance = ch < 128 ? mFontSize * 0.5f : mFontSize;
			BMSymbol symbol = GetSymbolEx != null ? GetSymbolEx(mText, i, mText.Length) : null;
			if (symbol != null)
			{
				advance = symbol.width * symbolScale + symbolSpacingX;
				length = Mathf.Max(symbol.length, 1);
			}
			if (wrap && x > 0f && x + advance > mWidth) { x = 0f; y += lineHeight; }
			if (symbol != null && SymbolOffset != null) SymbolOffset(x, y, i);
			Glyph g = new Glyph();
			g.rect = new Rect(x, y, advance, mFontSize);
			g.url = url;
			placed.Add(g);
			x += advance;
			widest = Mathf.Max(widest, x);
			i += length;
		}
		float tall = mText.Length > 0 ? y + mFontSize : 0f;
		mPrinted = new Vector2(widest, tall);
		if (mOverflow == Overflow.ResizeFreely) { mWidth = Mathf.CeilToInt(widest); mHeight = Mathf.CeilToInt(tall); }
		else if (mOverflow == Overflow.ResizeHeight) mHeight = Mathf.CeilToInt(tall);
		else if (mOverflow == Overflow.ShrinkContent && (widest > mWidth || tall > mHeight))
			mPrinted *= Mathf.Min(mWidth / Mathf.Max(widest, 1f), mHeight / Mathf.Max(tall, 1f));
		else if (mOverflow == Overflow.ClampContent)
			mPrinted = new Vector2(Mathf.Min(widest, mWidth), Mathf.Min(tall, mHeight));

		// Glyph boxes in local space: the text starts at the top-left corner.
		Vector3 topLeft = localCorners[1];
		mGlyphs.Clear();
		foreach (Glyph g in placed)
		{
			Glyph l = g;
			l.rect = new Rect(topLeft.x + g.rect.x, topLeft.y - g.rect.y - g.rect.height, g.rect.width, g.rect.height);
			mGlyphs.Add(l);
		}
		if (OnFillSymbol != null) OnFillSymbol();
	}
}
