/*
 * Drives the growth-quest part of the lobby quest screen, switching between a home view of
 * per-league summary items and a detail view of one league. SetData stores and sorts the quests
 * and sets the tutorial-clear flag; UpdateData groups them by league into the home items and
 * refreshes whichever view is open. _isShowingHomeView remembers that view for refreshes, the back
 * key and closing, and Prev and Next step the detail view across leagues.
 */
using System;
using System.Collections.Generic;
using BlackSurvival;
using BlackSurvival.Model;
using UnityEngine;
using ContextLobby.QuestState.API;

public class AcUIL_QuestPart_Growth : AcUIPart
{				
	List<AcUIL_QuestGrowth_Item> 	_homeLeagueGrowthItemList 	= new List<AcUIL_QuestGrowth_Item>();		// 성장미션 영역의 하위 항목 리스트
	List<QuestProgress> 			_questProgressList 			= new List<QuestProgress>();				// 임시로 저장된 퀘스트 리스트

	bool _isShowingHomeView = true;
	
	GameObject  	_homeObj;					// 홈
	AcUIScrollView 	_homeLeagueScrollView;		// 리그항목 스크롤뷰
	
	GameObject 				_detailObj;				// 상세화면
	AcUIL_QuestGrowth_Item 	_detailGrowthItem;		// 상세화면 성장항목
	UILabel					_detailLeagueTitleLabel;// 상세화면 리그제목
	AcUIScrollView 			_detailQuestScrollView;	// 상세화면 퀘스트 스크롤뷰

	GameObject _prevBtnObj;		// 이전버튼
	GameObject _nextBtnObj;		// 다음버튼


	public List<QuestProgress> p_questProgressList
	{
		get { return _questProgressList; }
		set { _questProgressList = value; }
	}


	void Awake()
	{
		// 홈
		_homeObj 				= AcGameObject.FindChild				(gameObject, "Home");
		AcGameObject.FindComponent				(_homeObj, "ScrollView", out _homeLeagueScrollView, false);
		// Home items are indexed by league value minus one, which UpdateData and the navigation
		// handlers rely on.
		AcGameObject.FindComponentsInchild		(AcGameObject.FindChild(_homeLeagueScrollView.gameObject, "Table"), out _homeLeagueGrowthItemList);
		_homeLeagueGrowthItemList.ForEach(x => x.Init());

		AcSingleton<AcUIManager>.Instance.SetUILabel (_homeObj, "Label", "QUEST_GROWTH_TITLE_01", true);
		
		// 상세화면
		_detailObj 				= AcGameObject.FindChild				(gameObject, "Detail");
		AcGameObject.FindComponent				(_detailObj, "Item", out _detailGrowthItem, false);
		_detailGrowthItem.Init();
		AcSingleton<AcUIManager>.Instance.SetUILabel (_detailObj, "Label_Help", "QUEST_GROWTH_BTN_01", true);
		AcGameObject.FindComponent				(_detailObj, "Label_Title", out _detailLeagueTitleLabel, false);
		AcGameObject.FindComponent				(_detailObj, "ScrollView", out _detailQuestScrollView, false);

		_detailQuestScrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_Quest_Item"));

		AcUIButton.EventClick(_detailObj, "Btn_Help",		new Callback(this.OnClick_Btn_Help),				AcE_SOUND_FX_TYPE.UI_BTN);
		AcUIButton.EventClick(_detailObj, "Btn_Close",		new Callback(this.OnClick_Btn_DetailClose),			AcE_SOUND_FX_TYPE.UI_BTN);
		_prevBtnObj = 
		AcUIButton.EventClick(_detailObj, "Btn_Prev",		new Callback(this.OnClick_Btn_Prev),				AcE_SOUND_FX_TYPE.UI_BTN);
		_nextBtnObj = 
		AcUIButton.EventClick(_detailObj, "Btn_Next",		new Callback(this.OnClick_Btn_Next),				AcE_SOUND_FX_TYPE.UI_BTN);
	}
	
	
	public override void _ChangePart()
	{
		UpdateData();
	}
	
	public override void _ClosePart()
	{
		_isShowingHomeView = true;
	}
	
	public override bool _OnBack()
	{
		if (_detailObj.activeInHierarchy)
		{
			OnClick_Btn_DetailClose();
			return true;
		}
		return false;
	}

	// 보상받기를 통해 '성공적으로' 보상을 받아왔을 때, JoinScene에서 AcUIL_Quest의 SetData -> 하위 파츠 SetData 경로를 통해 호출. 
	// (참고) 타이틀 보상 받기의 경우 성공 여부와 상관없이 이 메서드를 거침.
	public void SetData(List<QuestProgress> progresses)
	{
		_questProgressList = progresses;
		// The stored list is the caller's list object, sorted in place.
		_questProgressList.Sort( ((AcUIL_Quest)p_scene).SortQuestProgressCompare );

		AcSingleton<AcLobbyQuestManager>.Instance.p_TutorialQuestClear = ((AcUIL_Quest)p_scene).GetQuestClearCount(
			AcE_UI_PART.L_Quest_Growth, progresses
		) > 0;
		
		UpdateData();
	}

	void UpdateData()
	{
		// Nothing is refreshed while the part is inactive or has no quests; _ChangePart runs
		// UpdateData again.
		if (!isActiveAndEnabled				||
			_questProgressList == null		||
			_questProgressList.Count == 0
		) return;
		
		// Each league's quests are those whose target resolves to that league; league values up to
		// 6 are covered, each written to the home item at index value minus one.
		for (LeagueTypeDetail league = LeagueTypeDetail.MOUSE;
				(int)league <= 6;
				league++
		)
		{
			AcUIL_QuestGrowth_Item.ItemInfo itemInfo = new AcUIL_QuestGrowth_Item.ItemInfo
			{
				league = league,
				questProgresses = _questProgressList.FindAll(x =>
					GameDB.quest.Find(x.questId).questTarget.getLeagueType() == league
				)
			};
			_homeLeagueGrowthItemList[(int)league - 1].SetData(itemInfo);
		}

		((AcUIL_Quest)p_scene).UpdateData();
		
		if (_isShowingHomeView)
			OnClick_Btn_DetailClose();
		// 퀘스트 갱신되었고 상세화면이면 해당 리그 항목으로 갱신
		else
		{
			// An open detail view is rebuilt from the home item of the same league so it shows the
			// newly grouped quests.
			int listIndex = (int)_detailGrowthItem.p_itemInfo.league - 1;
			SetData_Detail(_homeLeagueGrowthItemList[listIndex].p_itemInfo);
		}
	}

	public void SetData_Detail(AcUIL_QuestGrowth_Item.ItemInfo info)
	{
		_isShowingHomeView = false;
		_homeObj.SetActive(false);
		_detailObj.SetActive(true);
		_detailGrowthItem.SetData(info);
		// The title key takes the league value padded to two digits, so league 3 gives
		// QUEST_GROWTH_LEAGUE_03.
		_detailLeagueTitleLabel.text = LocalizationDB.Dynamic("QUEST_GROWTH_LEAGUE_" + ((int)info.league).ToString("00"));
		_detailQuestScrollView.SetData(info.questProgresses);
		
		// Hiding Prev on the first league and Next on the last keeps the index arithmetic in the
		// button handlers inside the item list.
		_prevBtnObj.SetActive(info.league != LeagueTypeDetail.MOUSE);
		_nextBtnObj.SetActive(info.league != LeagueTypeDetail.FOX);
		
		((AcUIL_Quest)p_scene).ActiveTitleObj(false);
	}
	void OnClick_Btn_Help()
	{
		AcSingleton<AcUIPopupManager>.Instance.p_questHelp.SetData(_detailGrowthItem.p_itemInfo.league);
	}

	void OnClick_Btn_DetailClose()
	{
		_isShowingHomeView = true;
		_homeObj.SetActive(true);
		_detailObj.SetActive(false);
		((AcUIL_Quest)p_scene).ActiveTitleObj(true);
	}

	void OnClick_Btn_Prev()
	{
		// The current league sits at index value minus one, so minus two selects the previous
		// league; for league 3 this is index 1, league 2.
		int listIndex = (int)_detailGrowthItem.p_itemInfo.league - 2;
		SetData_Detail(_homeLeagueGrowthItemList[listIndex].p_itemInfo);
	}

	void OnClick_Btn_Next()
	{
		// An index equal to the league value is the next league: league 3 reads index 3, which
		// holds league 4.
		int listIndex = (int)_detailGrowthItem.p_itemInfo.league - 0;
		SetData_Detail(_homeLeagueGrowthItemList[listIndex].p_itemInfo);
	}
}
