// Stand-in for NGUI's UIInput: a text field keeping its value, shown on its label (or the default text when
// empty); a change runs onChange, Submit (the Return key of NGUI) runs onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public enum KeyboardType { Default, NumberPad }

	public UILabel label;
	public KeyboardType keyboardType = KeyboardType.Default;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	string mValue = "";
	string mDefaultText = "";

	public string defaultText
	{
		get { return mDefaultText; }
		set
		{
			mDefaultText = value;
			UpdateLabel();
		}
	}

	public string value
	{
		get { return mValue; }
		set
		{
			value = value ?? "";
			if (mValue == value) return;
			mValue = value;
			UpdateLabel();
			EventDelegate.Execute(onChange);
		}
	}

	public void Submit() { EventDelegate.Execute(onSubmit); }

	void UpdateLabel()
	{
		if (label != null) label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
	}
}
