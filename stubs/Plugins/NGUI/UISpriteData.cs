// Stand-in for NGUI's UISpriteData (the game's UI plug-in): a named rectangle of an atlas texture.
public class UISpriteData
{
	public string name = "Sprite";
	internal int x;
	internal int y;
	public int width;
	public int height;

	public void SetRect(int x, int y, int width, int height)
	{
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}
}
