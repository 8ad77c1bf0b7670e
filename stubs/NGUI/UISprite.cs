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

	public bool isValid { get { return mAtlas != null && !string.IsNullOrEmpty(mSpriteName); } }
}
