/*
 * Drives an on/off switch whose sprite sits on the right half when on and on the left half when
 * off. A click only reports to the callback, so the owner decides the new state and calls SetUI.
 */
using UnityEngine;

public class AcUIToggleOnOff : MonoBehaviour 
{
	UILabel		_lblTitle;
	UISprite	_sprToggle;
	
	float		_pos; 
	bool		_value;
	Callback	_call;

	public bool p_value { get { return _value; } }

	private void Awake() 
	{
		AcGameObject.FindComponent<UILabel>(gameObject, "Label_ToggleTitle", ref _lblTitle, isShowLog: false);
		AcGameObject.FindComponent<UISprite>(gameObject, "Sprite_Toogle", ref _sprToggle, isShowLog: false);

		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_On", "켜짐", build_string_key: true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Off", "꺼짐", build_string_key: true);

		// Half the sprite width: a 60-wide sprite sits at x = 30 when on and at x = -30 when off.
		_pos = _sprToggle.localSize.x / 2.0f;

	    AcUIButton.EventClick(gameObject, "Btn_Toogle", OnClick_Btn_Toogle);
	}

	public void SetData(bool isOn, Callback changeCallback, string title = "")
	{
		SetUI(isOn);
		_call = changeCallback;
		
		if (_lblTitle != null)
		{
			_lblTitle.text = title;
		}
	}

	private void OnClick_Btn_Toogle()
	{
		if (_call != null)
		{
			_call();
		}
	}

	public void SetUI(bool isOn)
	{
		_value = isOn;
		_sprToggle.transform.localPosition = new Vector3(_pos * (_value ? 1 : -1), 0, 0);
	}	
}
