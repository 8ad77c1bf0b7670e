// Stand-in for NGUI's UIPanel: a clipping area keeping its alpha, depth, sorting, clip region and offset; moving
// the clip offset tells onClipMove.
using UnityEngine;

public class UIPanel : UIRect
{
	public delegate void OnClippingMoved(UIPanel panel);

	public OnClippingMoved onClipMove;
	public int sortingOrder;
	public string sortingLayerName;

	float mAlpha = 1f;
	int mDepth;
	Vector2 mClipOffset = Vector2.zero;
	Vector4 mClipRange = Vector4.zero;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (mClipOffset == value) return;
			mClipOffset = value;
			onClipMove?.Invoke(this);
		}
	}

	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	public Vector4 finalClipRegion
	{
		get { return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w); }
	}

	public Vector3[] worldCorners
	{
		get
		{
			// The corners always come from the clip region here, whereas an unclipped NGUI panel
			// gives its camera's view corners.
			Vector4 cr = finalClipRegion;
			float x0 = cr.x - 0.5f * cr.z, y0 = cr.y - 0.5f * cr.w, x1 = x0 + cr.z, y1 = y0 + cr.w;
			return new[]
			{
				transform.TransformPoint(new Vector3(x0, y0)), transform.TransformPoint(new Vector3(x0, y1)),
				transform.TransformPoint(new Vector3(x1, y1)), transform.TransformPoint(new Vector3(x1, y0)),
			};
		}
	}

	public void SetRect(float x, float y, float width, float height)
	{
		mClipRange = new Vector4(x, y, width, height);
	}

	public Vector2 GetViewSize()
	{
		return mClipRange.z > 0f ? new Vector2(mClipRange.z, mClipRange.w) : GetWindowSize();
	}

	public Vector2 GetWindowSize()
	{
		// This gives raw screen pixels here, whereas NGUI's version scales them by the UIRoot's
		// pixel size adjustment.
		return new Vector2(Screen.width, Screen.height);
	}
}
