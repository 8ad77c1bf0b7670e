// Stand-in for NGUI's UIToggle: a checkbox or radio button keeping its state; a click flips it, toggles of the same
// group switch each other off, and a change runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public static List<UIToggle> list = new List<UIToggle>();
	public static UIToggle current;

	public int group;
	public UIWidget activeSprite;
	public bool startsActive;
	public bool optionCanBeNone;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive;
	bool mStarted;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value || optionCanBeNone) Set(value);
		}
	}

	void OnEnable() { list.Add(this); }

	void OnDisable() { list.Remove(this); }

	void Start()
	{
		if (mStarted) return;
		mStarted = true;
		mIsActive = !startsActive;
		Set(startsActive, false);
	}

	void OnClick()
	{
		if (enabled && (!value || group == 0 || optionCanBeNone)) value = !value;
	}

	public void Set(bool state, bool notify = true)
	{
		if (!mStarted)
		{
			mStarted = true;
			mIsActive = !state;
		}
		if (mIsActive == state) return;
		if (state && group != 0)
		{
			foreach (UIToggle other in list.ToArray())
				if (other != this && other.group == group && other.mIsActive) other.Set(false, notify);
		}
		mIsActive = state;
		if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
		if (!notify) return;
		UIToggle before = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = before;
	}
}
