// Stand-in for NGUI's UISpriteData (the game's UI plug-in): a named rectangle of an atlas texture.
public class UISpriteData
{
	public string name = "Sprite";
	public int width;
	public int height;

	// Only the size is kept: nothing is drawn from the texture.
	public void SetRect(int x, int y, int width, int height)
	{
		this.width = width;
		this.height = height;
	}
}
