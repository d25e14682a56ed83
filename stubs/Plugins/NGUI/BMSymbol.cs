// Stand-in for NGUI's BMSymbol (the game's UI plug-in): a character sequence a bitmap font shows as an atlas sprite.
public class BMSymbol
{
	public string sequence;
	public string spriteName;

	bool mValid;
	internal int width;

	internal int length { get { return sequence != null ? sequence.Length : 0; } }

	// Forgets the sprite size, so the next Validate looks it up again.
	public void MarkAsChanged()
	{
		mValid = false;
	}

	// Takes the sprite's size from the atlas; false when the atlas lacks the sprite.
	public bool Validate(UIAtlas atlas)
	{
		if (mValid) return true;
		UISpriteData sd = atlas != null ? atlas.GetSprite(spriteName) : null;
		if (sd == null) return false;
		width = sd.width;
		mValid = true;
		return true;
	}
}
