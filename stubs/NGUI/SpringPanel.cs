// Stand-in for NGUI's SpringPanel: eases a scroll view (panel) to a target local position, a frame at a time, then
// runs onFinished.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	UIScrollView mScroll;

	void Update()
	{
		if (mScroll == null) mScroll = GetComponent<UIScrollView>();
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, Mathf.Clamp01(strength * Time.deltaTime));
		bool done = Vector3.Distance(after, target) < 0.1f;
		if (done) after = target;
		if (mScroll != null) mScroll.MoveRelative(after - before);
		else transform.localPosition = after;
		if (!done) return;
		enabled = false;
		onFinished?.Invoke();
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}
