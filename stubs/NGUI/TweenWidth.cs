// Stand-in for NGUI's TweenWidth: tweens the width of a widget.
using UnityEngine;

public class TweenWidth : UITweener
{
	public int from = 100;
	public int to = 100;

	public int value
	{
		get { return GetComponent<UIWidget>().width; }
		set { GetComponent<UIWidget>().width = value; }
	}

	/// <summary>
	/// NGUI's fixedAspect and updateTable options are absent here, so only the width changes.
	/// </summary>
	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.RoundToInt(Mathf.Lerp(from, to, factor)); }

	public static TweenWidth Begin(UIWidget widget, float duration, int width)
	{
		TweenWidth comp = Begin<TweenWidth>(widget.gameObject, duration);
		comp.from = widget.width;
		comp.to = width;
		return comp.Started<TweenWidth>();
	}
}
