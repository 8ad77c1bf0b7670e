/*
 * Drives the weekly-quest part, which separates three milestone award quests from the regular
 * weekly quests and shows reward progress. SetData splits and sorts the lists, UpdateData passes
 * the count of rewarded regular quests to each award item, and UpdateData_Progress fills the
 * slider toward the last milestone.
 */
using System.Collections.Generic;
using BlackSurvival;
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_QuestPart_Weekly : AcUIPart
{
	List<QuestProgress> 				_questProgressList 			= new List<QuestProgress>();

	List<QuestProgress> 				_awardQuestProgressList 	= new List<QuestProgress>();
	List<AcUIL_QuestWeekly_Award_Item>	_awardItemList 				= new List<AcUIL_QuestWeekly_Award_Item>();	// 보상 항목 리스트
	
	UISlider _progressSlider; 		// 진행상황 슬라이더
	UISprite _progressSliderSprite;	// 진행상황 슬라이더 스프라이트 (데이터로 채워지는 색상을 조절하기 위해 참조시킴)

	
	public List<QuestProgress> p_questProgressList
	{
		get { return _questProgressList; }
		set { _questProgressList = value; }
	}


	void Awake()
	{
		AcGameObject.FindComponentsInchild(AcGameObject.FindChild(gameObject, "Award"), out _awardItemList);
		AcGameObject.FindComponent(gameObject, "Slider_Progress", out _progressSlider, false);
		AcGameObject.FindComponent(_progressSlider.gameObject, "Sprite_Foreground", out _progressSliderSprite, false);
	}
	
	public override void _ChangePart()
	{
		UpdateData();
	}
	
	public override void _ClosePart(){}
	
	public override bool _OnBack(){ return false; }

	// 보상받기를 통해 '성공적으로' 보상을 받아왔을 때, JoinScene에서 AcUIL_Quest의 SetData -> 하위 파츠 SetData 경로를 통해 호출. 
	// (참고) 타이틀 보상 받기의 경우 성공 여부와 상관없이 이 메서드를 거침.
	public void SetData(List<QuestProgress> progresses)
	{
		// The three fixed ids are taken out of the caller's list and ordered by id, so they line
		// up with the award items and the last one is the final milestone; the remaining list is
		// stored and sorted in place.
		_awardQuestProgressList = progresses.FindAll(x => x.questId == 1001 || x.questId == 1002 || x.questId == 1003);
		_awardQuestProgressList.Sort((x, y) => x.questId.CompareTo(y.questId));
		for (int i = 0; i < _awardQuestProgressList.Count; i++)
			progresses.Remove(_awardQuestProgressList[i]);
		
		_questProgressList = progresses;
		_questProgressList.Sort( ((AcUIL_Quest)p_scene).SortQuestProgressCompare);

		AcSingleton<AcLobbyQuestManager>.Instance.p_WeeklyQuestClear = ((AcUIL_Quest)p_scene).GetQuestClearCount(
			AcE_UI_PART.L_Quest_Weekly, progresses
		) > 0;

		UpdateData();
	}

	void UpdateData()
	{
		if (!isActiveAndEnabled					||
			_questProgressList == null			||
			_questProgressList.Count == 0
		) return;

		if (_awardQuestProgressList.Count > 0)
		{
			// 수령률
			int rewardedCount = _questProgressList.FindAll(x => x.rewarded).Count;

			for (int i = 0; i < _awardQuestProgressList.Count; i++)
				_awardItemList[i].SetData(_awardQuestProgressList[i], rewardedCount);
			
			UpdateData_Progress();
		}
		
		((AcUIL_Quest)p_scene).UpdateData();
	}

	void UpdateData_Progress()
	{
		int rewardedCount = _questProgressList.FindAll(x => x.rewarded).Count;
		QuestData lastProgressQuestData = GameDB.quest.Find(_awardQuestProgressList[_awardQuestProgressList.Count - 1].questId);
		// The fraction is the rewarded count over the last milestone's target count, so 6 of 12
		// gives 0.5 for the slider and a colour halfway between the two; Lerp clamps values above
		// 1.
		float per = rewardedCount / (float)lastProgressQuestData.count;
		_progressSlider.value = Mathf.Lerp(0f, 1f, per);
		_progressSliderSprite.gradientBottom = Color.Lerp(
			NGUIMath.HexToColor(0x6D74B1FF),
			NGUIMath.HexToColor(0xB387CEFF),
			per
		);
	}
}
