/*
 * Switches between a panel for deleting several friends at once and a panel showing one friend's
 * details, both under one tab group, and passes each friend item picked in the list to whichever
 * panel is open. Awake finds both panels and wires the two tabs. Init makes the second tab the
 * default. Each tab handler closes and hides the other panel before showing its own, so only one
 * panel holds selected items at a time.
 */
using BlackSurvival.Model;
using UnityEngine;


public class AcUIL_Community_FriendInfoBox : MonoBehaviour
{
	private AcUIL_Community_FriendInfoBox_InfoBox	_infoBox;
	private AcUIL_Community_FriendInfoBox_DeleteBox	_deleteBox;

	private void Awake()
	{
		AcGameObject.FindComponent(gameObject, "UserInfo", ref _infoBox);
		AcGameObject.FindComponent(gameObject, "Conservation", ref _deleteBox);

		GameObject	obj = null;
		obj = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Community_FriendTab, gameObject, "Btn_Tab01", OnClick_Btn_Tab_1, AcE_SOUND_FX_TYPE.UI_BTN);
		AcSingleton<AcUIManager>.Instance.SetUILabel(obj, "Label_UnSelected", "SB_CM_017", true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(obj, "Label_Selected", "SB_CM_017", true);
		obj = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Community_FriendTab, gameObject, "Btn_Tab02", OnClick_Btn_Tab_2, AcE_SOUND_FX_TYPE.UI_BTN);
		AcSingleton<AcUIManager>.Instance.SetUILabel(obj, "Label_UnSelected", "SB_CM_020", true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(obj, "Label_Selected", "SB_CM_020", true);
	}

	private void Start()
	{
	}

	/// <summary>
	/// Sets the tab UI to Btn_Tab02 and then runs its handler directly, so the visible panel
	/// matches the highlighted tab.
	/// </summary>
	public void Init()
	{
		AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Community_FriendTab, "Btn_Tab02");
		OnClick_Btn_Tab_2();
	}

	private void OnClick_Btn_Tab_1()
	{
		// Close runs before hiding so the info panel's selected list item loses its selection
		// mark.
		_infoBox.Close();
		_infoBox.gameObject.SetActive(false);
		_deleteBox.gameObject.SetActive(true);
		_deleteBox.Show();
	}

	private void OnClick_Btn_Tab_2()
	{
		_deleteBox.Close();
		_deleteBox.gameObject.SetActive(false);
		_infoBox.gameObject.SetActive(true);
		_infoBox.Show();
	}

	public void SetFriendItem(AcUIL_Community_FriendItem item)
	{
		// The delete panel is active only after tab 1 turned it on; in every other state the item
		// goes to the info panel.
		if (_deleteBox.gameObject.activeSelf)
		{
			_deleteBox.AddFriend(item);
		}
		else
		{
			_infoBox.AddFriend(item);
		}
	}
}
