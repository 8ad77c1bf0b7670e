// Stand-in for NGUI's UIWidget: a rectangle on screen that keeps its colour, alpha, size, depth and pivot (no drawing).
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	protected Color mColor = Color.white;
	protected Pivot mPivot = Pivot.Center;
	protected int mWidth = 100;
	protected int mHeight = 100;
	protected int mDepth;
	protected bool mGrayScale;

	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
	public bool autoResizeBoxCollider;
	public bool applyGradient;
	public Color gradientTop = Color.white;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);

	public Color color
	{
		get { return mColor; }
		set { if (mColor != value) { mColor = value; MarkAsChanged(); } }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; color = c; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		// NGUI also moves the transform so the rectangle stays in place; here only the value
		// changes, so localCorners shift.
		set { mPivot = value; }
	}

	public int width
	{
		get { return mWidth; }
		set { SetDimensions(value, mHeight); }
	}

	public int height
	{
		get { return mHeight; }
		set { SetDimensions(mWidth, value); }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	public Vector3[] localCorners
	{
		get
		{
			Vector2 offset = NGUIMath.GetPivotOffset(mPivot);
			float x0 = -offset.x * mWidth;
			float y0 = -offset.y * mHeight;
			float x1 = x0 + mWidth;
			float y1 = y0 + mHeight;
			return new[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
		}
	}

	public Vector3[] worldCorners
	{
		get
		{
			Vector3[] corners = localCorners;
			for (int i = 0; i < 4; ++i) corners[i] = transform.TransformPoint(corners[i]);
			return corners;
		}
	}

	public virtual Texture mainTexture { get; set; }

	public virtual Material material { get; set; }

	public UIDrawCall drawCall { get; set; }

	public Bounds CalculateBounds()
	{
		Vector3[] corners = localCorners;
		Bounds b = new Bounds(corners[0], Vector3.zero);
		b.Encapsulate(corners[2]);
		return b;
	}

	/// <summary>
	/// NGUI clamps to the widget's minimum size and honours keepAspectRatio; this stub takes any
	/// values, and keepAspectRatio does nothing.
	/// </summary>
	public void SetDimensions(int w, int h)
	{
		if (mWidth == w && mHeight == h) return;
		mWidth = w;
		mHeight = h;
		if (autoResizeBoxCollider) ResizeCollider();
		MarkAsChanged();
	}

	public void GrayScale(bool grayScale) { mGrayScale = grayScale; }

	public bool IsGrayScale() { return mGrayScale; }

	public void ResizeCollider()
	{
		BoxCollider2D box = GetComponent<BoxCollider2D>();
		if (box != null) box.size = new Vector2(mWidth, mHeight);
	}

	public virtual void MarkAsChanged() { }

	public virtual void MakePixelPerfect() { }
}
