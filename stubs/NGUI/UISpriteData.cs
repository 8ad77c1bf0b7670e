// Stand-in for NGUI's UISpriteData: where a sprite sits in its atlas's texture.
public class UISpriteData
{
	public string name;
	public int x;
	public int y;
	public int width;
	public int height;
}
