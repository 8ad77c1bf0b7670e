// Stand-in for NGUI's UIProgressBar: keeps a value in 0..1, fills its foreground sprite with it,
// and runs onChange when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public UIWidget foregroundWidget;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	protected float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { Set(value); }
	}

	public void Set(float val, bool notify = true)
	{
		val = Mathf.Clamp01(val);
		if (mValue == val) return;
		mValue = val;
		ForceUpdate();
		if (notify) EventDelegate.Execute(onChange);
	}

	public virtual void ForceUpdate()
	{
		UIBasicSprite sprite = foregroundWidget as UIBasicSprite;
		if (sprite != null && sprite.type == UIBasicSprite.Type.Filled) sprite.fillAmount = value;
	}
}
