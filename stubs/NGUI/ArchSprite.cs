// Stand-in for the sprite reference of the game's NGUI build: an atlas and the name of a sprite in it, which a
// UISprite shows when given as its mainSprite.
public class ArchSprite : UnityEngine.Object
{
	public INGUIAtlas atlas;
	public string spriteName;

	public ArchSprite(INGUIAtlas atlas, string spriteName)
	{
		this.atlas = atlas;
		this.spriteName = spriteName;
		name = spriteName;
	}
}
