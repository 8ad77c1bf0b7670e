// Stand-in for NGUI's TweenPosition: tweens the local (or world) position of its object.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public bool worldSpace;

	public Vector3 value
	{
		get { return worldSpace ? transform.position : transform.localPosition; }
		set
		{
			// Anchored widgets move like any transform here, whereas NGUI's version moves their
			// anchored rect instead.
			if (worldSpace) transform.position = value;
			else transform.localPosition = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Vector3.Lerp(from, to, factor); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, bool worldSpace = false)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.worldSpace = worldSpace;
		comp.from = comp.value;
		comp.to = pos;
		return comp.Started<TweenPosition>();
	}
}
