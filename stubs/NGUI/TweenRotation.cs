// Stand-in for NGUI's TweenRotation: tweens the local rotation of its object between two sets of Euler angles.
using UnityEngine;

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Quaternion value
	{
		get { return transform.localRotation; }
		set { transform.localRotation = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Quaternion.Euler(Vector3.Lerp(from, to, factor)); }

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = Begin<TweenRotation>(go, duration);
		comp.from = comp.value.eulerAngles;
		comp.to = rot.eulerAngles;
		return comp.Started<TweenRotation>();
	}
}
