// Stand-in for NGUI's UILabel: a text widget keeping its text, font, style and overflow settings; its printed size
// is measured from the text (NGUIText), and ResizeFreely/ResizeHeight labels take that size.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect { None, Outline8 }

	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	protected static bool mTexRebuildAdded;

	[SerializeField] protected Object mFont;
	[SerializeField] protected Font mTrueTypeFont;
	[SerializeField] protected string mText = "";
	protected int mPrintedSize;

	public int fontSize = 16;
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	public Vector2 effectDistance = Vector2.one;
	public Overflow overflowMethod = Overflow.ShrinkContent;
	public int overflowWidth;
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
	public int spacingX;
	public int spacingY;

	public virtual string text
	{
		get { return mText; }
		set
		{
			if (mText == value) return;
			mText = value ?? "";
			MarkAsChanged();
			ProcessAndRequest();
		}
	}

	public INGUIFont bitmapFont
	{
		get { return mFont as INGUIFont; }
		set { mFont = value as Object; if (value != null) mTrueTypeFont = null; }
	}

	public Font trueTypeFont
	{
		get { return mTrueTypeFont; }
		set { mTrueTypeFont = value; if (value != null) mFont = null; }
	}

	public virtual Object ambigiousFont
	{
		get { return mFont != null ? mFont : mTrueTypeFont; }
		set
		{
			if (value is INGUIFont font) bitmapFont = font;
			else trueTypeFont = value as Font;
		}
	}

	public Vector2 printedSize
	{
		get
		{
			return NGUIText.CalculatePrintedSize(NGUIText.StripSymbols(mText), fontSize, spacingX, spacingY, overflowMethod == Overflow.ResizeFreely ? overflowWidth : mWidth);
		}
	}

	public void SetFont_Force(Font font)
	{
		mFont = null;
		mTrueTypeFont = font;
		MarkAsChanged();
	}

	protected void ProcessAndRequest()
	{
		// The printed size is always the font size here, whereas NGUI's ShrinkContent lowers it
		// until the text fits the widget.
		mPrintedSize = fontSize;
		if (overflowMethod != Overflow.ResizeFreely && overflowMethod != Overflow.ResizeHeight) return;
		Vector2 size = printedSize;
		if (overflowMethod == Overflow.ResizeFreely) SetDimensions(Mathf.CeilToInt(size.x), Mathf.CeilToInt(size.y));
		else SetDimensions(mWidth, Mathf.CeilToInt(size.y));
	}

	/// <summary>
	/// This is empty here, whereas in NGUI it marks the labels that use the font for rebuilding.
	/// </summary>
	protected static void OnFontChanged(Font font) { }
}
