// Stand-in for NGUI's UIRect: the base of widgets and panels, holding the anchors set on it and an alpha.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public enum AnchorUpdate { OnEnable, OnUpdate }

	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;

		public AnchorPoint() { }
		public AnchorPoint(float relative) { this.relative = relative; }
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint(1f);
	public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

	protected bool mAnchorsCached;
	protected bool mUpdateAnchors = true;
	protected bool mStarted;

	public abstract float alpha { get; set; }

	public UIRect parent { get { return transform.parent != null ? NGUITools.FindInParents<UIRect>(transform.parent) : null; } }

	protected virtual void OnEnable()
	{
		if (updateAnchors == AnchorUpdate.OnEnable)
		{
			mAnchorsCached = false;
			mUpdateAnchors = true;
		}
		if (mStarted) OnInit();
	}

	protected virtual void Start()
	{
		mStarted = true;
		OnInit();
	}

	protected virtual void OnInit() { mAnchorsCached = true; }

	public void Update()
	{
		if (mUpdateAnchors) UpdateAnchors();
	}

	/// <summary>
	/// This only clears the flag here, whereas in NGUI it moves the rect to follow its anchor
	/// targets.
	/// </summary>
	public void UpdateAnchors() { mUpdateAnchors = false; }

	public void ResetAnchors() { mAnchorsCached = false; }

	public void ResetAndUpdateAnchors()
	{
		ResetAnchors();
		UpdateAnchors();
	}

	public void SetAnchor(Transform t)
	{
		leftAnchor.target = rightAnchor.target = bottomAnchor.target = topAnchor.target = t;
		ResetAndUpdateAnchors();
	}

	public void SetAnchor(GameObject go) { SetAnchor(go != null ? go.transform : null); }
}
