// Stand-in for NGUI's UIBasicSprite: the sprite/texture base keeping its draw type, flip and fill amount.
public abstract class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Filled }

	public enum Flip { Nothing, Horizontally, Vertically }

	protected Type mType = Type.Simple;
	protected float mFillAmount = 1f;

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
