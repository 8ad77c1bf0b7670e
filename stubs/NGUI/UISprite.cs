// Stand-in for NGUI's UISprite: a widget showing a named sprite of an atlas; keeps the atlas and sprite name.
public class UISprite : UIBasicSprite
{
	string mSpriteName;
	INGUIAtlas mAtlas;

	public INGUIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	public ArchSprite mainSprite
	{
		get { return new ArchSprite(mAtlas, mSpriteName); }
		set
		{
			mAtlas = value != null ? value.atlas : null;
			mSpriteName = value != null ? value.spriteName : null;
		}
	}
}
