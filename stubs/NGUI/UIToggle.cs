// Stand-in for NGUI's UIToggle: a checkbox or radio button keeping its state; a click flips it (a radio button only
// switches on), toggles of the same group switch each other off, and a change runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	static readonly List<UIToggle> list = new List<UIToggle>();

	public int group;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive;

	public bool value
	{
		get { return mIsActive; }
		set { Set(value); }
	}

	void OnEnable() { list.Add(this); }

	void OnDisable() { list.Remove(this); }

	void OnClick()
	{
		if (enabled && (!mIsActive || group == 0)) Set(!mIsActive);
	}

	public void Set(bool state, bool notify = true)
	{
		if (mIsActive == state) return;
		if (state && group != 0)
		{
			foreach (UIToggle other in list.ToArray())
				if (other != this && other.group == group && other.mIsActive) other.Set(false, notify);
		}
		mIsActive = state;
		if (notify) EventDelegate.Execute(onChange);
	}
}
