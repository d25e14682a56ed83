// Stand-in for NGUI's UISprite (the game's UI plug-in): a widget showing a named sprite of an atlas; nothing is drawn.
using UnityEngine;

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;

	[SerializeField] float mFillAmount = 1f;

	// How much of a filled sprite shows, 0..1.
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }

	// Takes the size of the sprite in the atlas.
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		UISpriteData sd = atlas != null ? atlas.GetSprite(spriteName) : null;
		if (sd == null) return;
		mWidth = sd.width;
		mHeight = sd.height;
	}
}
