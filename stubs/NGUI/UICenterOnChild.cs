// Stand-in for NGUI's UICenterOnChild: springs its scroll view so that the chosen child (by default the one nearest
// the view's centre) sits in the middle, and reports it through onCenter.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public OnCenterCallback onCenter;
	public SpringPanel.OnFinished onFinished;

	protected virtual void Start() { Recenter(); }

	public void Recenter()
	{
		// Unlike NGUI's, this does not hook the scroll view's drag end, so the view is not
		// recentred after drags.
		UIScrollView scroll = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (scroll == null) return;
		Vector3[] corners = scroll.panel.worldCorners;
		Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);
		Transform closest = null;
		float best = float.MaxValue;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			float d = Vector3.Distance(t.position, center);
			if (d < best)
			{
				best = d;
				closest = t;
			}
		}
		if (closest != null) CenterOn(closest);
	}

	public void CenterOn(Transform target)
	{
		UIScrollView scroll = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (scroll == null || target == null) return;
		Transform pt = scroll.panel.transform;
		Vector3[] corners = scroll.panel.worldCorners;
		Vector3 offset = pt.InverseTransformPoint(target.position) - pt.InverseTransformPoint(Vector3.Lerp(corners[0], corners[2], 0.5f));
		if (!scroll.canMoveHorizontally) offset.x = 0f;
		if (!scroll.canMoveVertically) offset.y = 0f;
		offset.z = 0f;
		SpringPanel.Begin(pt.gameObject, pt.localPosition - offset, springStrength).onFinished = onFinished;
		onCenter?.Invoke(target.gameObject);
	}
}
