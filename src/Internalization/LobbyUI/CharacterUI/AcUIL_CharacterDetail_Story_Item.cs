/*
 * One entry in the story popup's record grid. SetData stores a label, a record type and a click
 * callback, and enables or greys out the button by completion; a click passes the stored type back
 * to the callback.
 */
using UnityEngine;

using System;

public class AcUIL_CharacterDetail_Story_Item : MonoBehaviour {
    private UISprite _btnSprite;
    private BoxCollider2D _collider;
	private UILabel _label;
	
    private AcUIL_CharacterDetail_Story_Popup.AcE_RECORD_TYPE _recordType;
	private Action<AcUIL_CharacterDetail_Story_Popup.AcE_RECORD_TYPE> _clickCallback;

	#region VIRTUAL

	private void Awake () {
        AcGameObject.FindComponent(gameObject, name, ref _btnSprite);
        AcGameObject.FindComponent(gameObject, name, ref _collider);
		AcGameObject.FindComponent(gameObject, "Label", ref _label);

        AcUIButton.EventClick(gameObject, OnClick_Btn, AcE_SOUND_FX_TYPE.UI_BTN);
	}

	#endregion

	/// <summary>
	/// An incomplete entry has its collider disabled, so it takes no clicks, and its sprite is
	/// greyed out.
	/// </summary>
	public void SetData(bool isComplete, string label, AcUIL_CharacterDetail_Story_Popup.AcE_RECORD_TYPE type, Action<AcUIL_CharacterDetail_Story_Popup.AcE_RECORD_TYPE> callback) {
        _collider.enabled = isComplete;
		_btnSprite.GrayScale(!isComplete);
		_label.text = label;
		_recordType = type;
		_clickCallback = callback;
	}

	/// <summary>
	/// Unlocks the entry regardless of completion; the label, type and callback stay as last set.
	/// </summary>
	public void EnableButton() {
        _collider.enabled = true;
		_btnSprite.GrayScale(false);
	}

	private void OnClick_Btn() {
		if (null != _clickCallback) {
			_clickCallback(_recordType);
		}
	}
}
