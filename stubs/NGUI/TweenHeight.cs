// Stand-in for NGUI's TweenHeight: tweens the height of a widget.
using UnityEngine;

public class TweenHeight : UITweener
{
	public int from = 100;
	public int to = 100;

	public int value
	{
		get { return GetComponent<UIWidget>().height; }
		set { GetComponent<UIWidget>().height = value; }
	}

	/// <summary>
	/// NGUI's fixedAspect and updateTable options are absent here, so only the height changes.
	/// </summary>
	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.RoundToInt(Mathf.Lerp(from, to, factor)); }

	public static TweenHeight Begin(UIWidget widget, float duration, int height)
	{
		TweenHeight comp = Begin<TweenHeight>(widget.gameObject, duration);
		comp.from = widget.height;
		comp.to = height;
		return comp.Started<TweenHeight>();
	}
}
