/*
 * Shows the background story for a number as a scrolling table of pages, each either text or an
 * image. Init prepares a hidden template. ShowResearchBackground activates the view and runs a
 * coroutine that grows the item pool to the page count, fills each item, then lays out the table
 * and scroll view. Close blanks every item and hides the view.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using BlackSurvival.Model;

public class AcUIL_Dictionary_ResearchBackgroundDetailView : MonoBehaviour {
	#region Variables
	const string IMAGE_CONTAIN_TEXT = "exp_background_";

	private UIScrollView _scr;
	private UITable _tb;
	private GameObject _goOrgItem;
	private List<AcUIL_Dictionary_ResearchBackgroundDetailView_Item> _listGuideItem = new List<AcUIL_Dictionary_ResearchBackgroundDetailView_Item>();
	#endregion

	#region Local Methods
	public void Init() {
		AcGameObject.FindComponent(gameObject, "ScrollView", ref _scr);
		AcGameObject.FindComponent(gameObject, "Table", ref _tb);

		AcUIButton.EventClick(gameObject, "Btn_Close", Close, AcE_SOUND_FX_TYPE.UI_BTN);

		_goOrgItem = AcGameObject.FindChild(gameObject, "ResearchBackground_Item");
		// The template gets the item component here, so each clone from CreateItem already carries
		// it.
		_goOrgItem.AddComponent<AcUIL_Dictionary_ResearchBackgroundDetailView_Item>();
		_goOrgItem.SetActive(false);

		gameObject.SetActive(false);
	}

	public void ShowResearchBackground(int number) {
		// Activated first, since the coroutine below needs an active object.
		gameObject.SetActive(true);
		StartCoroutine(SetResearchBackgroundUI(number));
	}

	IEnumerator SetResearchBackgroundUI(int number)
	{
		List<string> pages = LocalizationDB.GetBackGroundStoryText(number);

		if (pages.Count > _listGuideItem.Count) {
			int addCount = pages.Count - _listGuideItem.Count;

			for (int n = 0; n < addCount; n++) {
				CreateItem();
			}
		}
		yield return null;

		// 개별 페이지 출력
		for (int i = 0; i < pages.Count; i++) {

			if (String.IsNullOrEmpty(pages[i])) {
				continue;
			}

			// A page containing the image prefix is passed as a texture name; any other page is
			// passed as text.
			if (pages[i].Contains(IMAGE_CONTAIN_TEXT))	{
				_listGuideItem[i].SetData(string.Empty, pages[i]);
			} else {
				_listGuideItem[i].SetData(pages[i], string.Empty);
			}
		}
		// Waits a frame so the items can update before the table and scroll view are laid out.
		yield return null;
		_tb.Reposition();
		_scr.ResetPosition();

		yield break;
	}

	void CreateItem() {
		var obj = GameObject.Instantiate(_goOrgItem);
		obj.SetParent(_tb.gameObject.transform, AcUIUtill.AcE_InitializeType.ZeroPositionStays);
		obj.SetActive(true);
		var item = obj.GetComponent<AcUIL_Dictionary_ResearchBackgroundDetailView_Item>();
		item.Init();

		_listGuideItem.Add(item);
	}

	public void Close()	{
		_listGuideItem.ForEach((AcUIL_Dictionary_ResearchBackgroundDetailView_Item item)=> {
			item.SetData("", "");
		});

		gameObject.SetActive(false);
	}
	#endregion
}
