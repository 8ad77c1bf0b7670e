/*
 * Collects up to five friends picked from the list and deletes them all with one server request.
 * Picks are kept in _dicFriendItem, keyed by friendUserNum. AddFriend toggles an entry, and
 * SetRemoveUI rebuilds the row pool and the count title from the dictionary. Show and Close clear
 * every selection. After a successful delete, the shared friend list is replaced and sorted, the
 * friend part redraws, and the panel resets through Show.
 */
using BlackSurvival.Model;
using System.Collections.Generic;
using UnityEngine;


public class AcUIL_Community_FriendInfoBox_DeleteBox : MonoBehaviour
{
	/// <summary>
	/// Selection cap: once the dictionary holds this many friends, AddFriend ignores new picks.
	/// </summary>
	private const int REMOVE_COUNT = 5;

	private UILabel										_lblTitle;
	private UILabel										_lblEmpty;
	private GameObject									_goList;
	/// <summary>
	/// Rows found once under SelectList; SetRemoveUI fills them by position, so the pool must have
	/// at least as many rows as there are selected friends.
	/// </summary>
	private List<AcUIL_Community_RemoveUserItem>		_listRemoveItem = new List<AcUIL_Community_RemoveUserItem>();
	/// <summary>
	/// Keyed by friendUserNum, so the same friend cannot be selected twice.
	/// </summary>
	private Dictionary<long, AcUIL_Community_FriendItem>_dicFriendItem = new Dictionary<long, AcUIL_Community_FriendItem>();

	private void Awake()
	{
		_goList = AcGameObject.FindChild(gameObject, "SelectList");
		AcGameObject.FindComponentsInchild(_goList, ref _listRemoveItem);

		GameObject	obj = AcUIButton.EventClick(gameObject, "Button_DeleteAll", OnClick_Btn_DeleteAll, AcE_SOUND_FX_TYPE.UI_BTN);
		AcSingleton<AcUIManager>.Instance.SetUILabel(obj, "Label", "SB_CM_030", true);
		AcGameObject.FindComponent(gameObject, "Label_DeleteTitle",	ref _lblTitle);
		AcGameObject.FindComponent(gameObject, "Label_NoData",		ref _lblEmpty);
		_lblEmpty.text = LocalizationDB.Dynamic("SB_CM_050");
	}

	public void Show()
	{
		InitData();
		// Show leaves the empty label visible, the list hidden and the title at a count of 0.
		_lblEmpty.gameObject.SetActive(true);
		_goList.SetActive(false);
		SetTitle(0);
	}

	public void Close()
	{
		InitData();
	}

	private void InitData()
	{
		// Turns off each selected item's mark before the dictionary is emptied, so no list row
		// stays highlighted.
		if (_dicFriendItem.Count > 0)
		{
			foreach (AcUIL_Community_FriendItem item in _dicFriendItem.Values)
			{
				item.SelectUI(false);
			}
		}
		_dicFriendItem.Clear();
	}

	private void OnClick_Btn_DeleteAll()
	{
		if (_dicFriendItem.Count <= 0)
		{
			return;
		}

		List<long>	listFriendUserNum = new List<long>();
		foreach (long num in _dicFriendItem.Keys)
		{
			listFriendUserNum.Add(num);
		}

		// The loading indicator is hidden first thing in the callback, on both the error and the
		// success paths.
		AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10.0f);
		RequestDelegate.request<CommunityApi.FriendListResult>(
			CommunityApi.DeleteFriends(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, listFriendUserNum),
			(error, result) =>
		{
			AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10.0f);
			if (error != null)
			{
				AcLogger.LogError(error.message);
				// Only NO_MORE_DELETE_FRIEND shows a message box; other errors are only logged. On
				// any error the current selection is kept.
				if (error.errorType == ErrorType.NO_MORE_DELETE_FRIEND)
				{
					AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("SB_CM_051", AcE_MESSAGE_BOX_TYPE.OK, (Callback_MESSAGE_BOX)null);
				}
				return;
			}
			// The list is cleared before the replacement, so a null userFriendList leaves the
			// shared friend list empty.
			AcSingleton<AcPlayerInfo>.Instance.p_listFriends.Clear();
			if (result.userFriendList != null)
			{
				AcSingleton<AcPlayerInfo>.Instance.p_listFriends = result.userFriendList;
				AcSingleton<AcPlayerInfo>.Instance.p_listFriends.Sort(AcSingleton<AcPlayerInfo>.Instance.SortByDateTime);
			}
			AcSingleton<AcUIManager>.Instance.p_communityUI.p_partFriend.SetUI();
			// Show clears the selection, which holds friends that no longer exist.
			Show();
		});
	}

	private void SetTitle(int count)
	{
		_lblTitle.text = string.Format(LocalizationDB.Dynamic("SB_CM_029"), count.ToString());
	}

	public void AddFriend(AcUIL_Community_FriendItem item)
	{
		// Toggle: with picks {3, 7}, picking 7 again removes it and picking 9 adds it; with five
		// picks, a new friend is ignored.
		if (_dicFriendItem.ContainsKey(item.p_info.friendUserNum) == false)
		{
			if (_dicFriendItem.Count >= REMOVE_COUNT)
			{
				return;
			}
			_dicFriendItem.Add(item.p_info.friendUserNum, item);
			_dicFriendItem[item.p_info.friendUserNum].SelectUI(true);
			SetRemoveUI();
		}
		else
		{
			RemoveItem(item.p_info.friendUserNum);
		}
	}

	private void SetRemoveUI()
	{
		_goList.SetActive(_dicFriendItem.Count > 0);
		_lblEmpty.gameObject.SetActive(_dicFriendItem.Count <= 0);

		// index counts only non-null items, so the shown rows stay packed from the top.
		int index = 0;

		foreach (AcUIL_Community_FriendItem item in _dicFriendItem.Values)
		{
			if (item == null)
			{
				continue;
			}
			_listRemoveItem[index].gameObject.SetActive(true);
			// Gives each row RemoveItem as its cancel callback, so the row's button unselects that
			// friend by user number.
			_listRemoveItem[index].SetData(item, RemoveItem);
			index++;
		}

		// With 3 picks and 5 rows, rows 0 to 2 are shown and rows 3 and 4 are hidden.
		for (int i = index; i < _listRemoveItem.Count; i++)
		{
			_listRemoveItem[i].gameObject.SetActive(false);
		}
		SetTitle(_dicFriendItem.Count);
	}

	private void RemoveItem(long num)
	{
		// num must be a key in the dictionary; the mark is cleared before the entry is dropped.
		_dicFriendItem[num].SelectUI(false);
		_dicFriendItem.Remove(num);
		SetRemoveUI();
	}
}
