// Stand-in for NGUI's UIProgressBar: keeps a value in 0..1 (in steps if set), fills its foreground sprite with it,
// and runs onChange when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;

	public UIWidget foregroundWidget;
	public int numberOfSteps;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	protected float mValue = 1f;

	public float value
	{
		get { return numberOfSteps > 1 ? Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1) : mValue; }
		set { Set(value); }
	}

	public void Set(float val, bool notify = true)
	{
		val = Mathf.Clamp01(val);
		if (mValue == val) return;
		float before = value;
		mValue = val;
		ForceUpdate();
		if (!notify || before == value) return;
		UIProgressBar prev = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = prev;
	}

	public virtual void ForceUpdate()
	{
		UIBasicSprite sprite = foregroundWidget as UIBasicSprite;
		if (sprite != null && sprite.type == UIBasicSprite.Type.Filled) sprite.fillAmount = value;
	}
}
