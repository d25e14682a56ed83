// Stand-in for NGUI's UITexture (the game's UI plug-in): a widget showing a texture; nothing is drawn.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Material material;
	// The part of the texture shown, in 0..1 texture coordinates.
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);

	// Takes the size of the shown part of the texture.
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mainTexture == null) return;
		mWidth = Mathf.RoundToInt(mainTexture.width * uvRect.width);
		mHeight = Mathf.RoundToInt(mainTexture.height * uvRect.height);
	}
}
