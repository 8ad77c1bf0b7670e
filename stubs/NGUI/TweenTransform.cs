// Stand-in for NGUI's TweenTransform: tweens its object from one transform's place to another's.
using UnityEngine;

public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (from == null || to == null) return;
		transform.position = Vector3.Lerp(from.position, to.position, factor);
		transform.localScale = Vector3.Lerp(from.localScale, to.localScale, factor);
	}
}
