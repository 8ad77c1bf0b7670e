// Stand-in for NGUI's TweenColor: tweens the colour of the widget on its object.
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	UIWidget mWidget;

	public Color value
	{
		get
		{
			// Only a UIWidget is looked for here, whereas NGUI's version also tints a
			// SpriteRenderer, light or material.
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			return mWidget != null ? mWidget.color : Color.white;
		}
		set
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			if (mWidget != null) mWidget.color = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		return Begin_From_To(go, duration, Begin<TweenColor>(go, duration).value, color);
	}

	public static TweenColor Begin_From_To(GameObject go, float duration, Color from, Color to)
	{
		TweenColor comp = Begin<TweenColor>(go, duration);
		comp.from = from;
		comp.to = to;
		return comp.Started<TweenColor>();
	}
}
