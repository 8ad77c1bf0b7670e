// Stand-in for NGUI's UIBasicSprite: the sprite/texture base keeping its draw type, flip and fill amount.
public abstract class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

	public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }

	public enum Flip { Nothing, Horizontally, Vertically, Both }

	protected Type mType = Type.Simple;
	protected float mFillAmount = 1f;

	public FillDirection fillDirection = FillDirection.Radial360;
	public bool invert;
	public Flip flip = Flip.Nothing;

	public virtual Type type
	{
		get { return mType; }
		set { mType = value; }
	}

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = UnityEngine.Mathf.Clamp01(value); }
	}
}
