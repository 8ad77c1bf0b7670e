/*
 * A row in the delete panel's selection list, showing a friend's nickname and a cancel button that
 * reports that friend's user number through a callback. SetData must run before the button is
 * clicked.
 */
using BlackSurvival.Model;
using UnityEngine;


public class AcUIL_Community_RemoveUserItem : MonoBehaviour
{
	private UILabel						_lblName;
	private Callbcak_Long				_call;
	private AcUIL_Community_FriendItem	_info;

	private void Awake()
	{
		AcGameObject.FindComponent(gameObject, "Label_NicName", ref _lblName);
		AcUIButton.EventClick(gameObject, "Btn_Delete", OnClick_Btn_Cancel, AcE_SOUND_FX_TYPE.UI_BTN);
	}

	public void SetData(AcUIL_Community_FriendItem info, Callbcak_Long cancelCall)
	{
		_info		= info;
		_lblName.text	= _info.p_info.nickname;
		_call		= cancelCall;
	}

	private void OnClick_Btn_Cancel()
	{
		if (_call == null)
		{
			return;
		}
		// The delete panel's RemoveItem uses this number as its dictionary key.
		_call(_info.p_info.friendUserNum);
	}
}
