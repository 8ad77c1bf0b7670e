/*
 * Shows one weekly milestone award: its reward amount, a receive button while it is cleared but
 * not yet rewarded, and a clear image once rewarded; the button claims the reward through the
 * quest manager.
 */
using BlackSurvival;
using UnityEngine;

public class AcUIL_QuestWeekly_Award_Item : MonoBehaviour
{
	GameObject  _receiveBtnObj;   	// 보상받기 버튼
	UILabel 	_awardCountLabel; 	// 보상 Label
	GameObject  _clearObj;			// 클리어 이미지
	
	QuestProgress _questProgress;	// 퀘스트 진행상황
	
	
	void Awake()
	{
		_receiveBtnObj = AcUIButton.EventClick(gameObject, "Btn_Receive",	new Callback(this.OnClick_Btn_Receive), AcE_SOUND_FX_TYPE.UI_BTN);
		AcGameObject.FindComponent(gameObject, "Label", out _awardCountLabel, false);
		_clearObj = AcGameObject.FindChild(gameObject, "Sprite_Clear");
	}
	
	public void SetData(QuestProgress questProgress, int weeklyQuestRewardedCount)
	{
		if (questProgress != null)
		{
			_questProgress = questProgress;
	
			// 데이터 없을 때
			QuestData data = GameDB.quest.Find(_questProgress.questId);
			if (data == null)
			{
				AcLogger.LogError(string.Format("퀘스트아이디가 {0}인 퀘스트데이터가 없습니다", _questProgress.questId));
				gameObject.SetActive(false);
				return;
			}

			// Cleared is recomputed from the rewarded regular-quest count, so 5 rewarded against a
			// target of 5 clears it; a null progress leaves the item unchanged, and missing quest
			// data hides it.
			_questProgress.cleared = weeklyQuestRewardedCount >= data.count;

			// 보상 수량
			_awardCountLabel.text = data.rewardGoods.amount.ToString();
			
			// 보상받기 버튼
			_receiveBtnObj.SetActive(_questProgress.cleared && !_questProgress.rewarded);
			
			// 달성됨 이미지
			_clearObj.SetActive(_questProgress.rewarded);
		}
	}
	
	void OnClick_Btn_Receive()
	{
		// 클리어 가능해야 함.
		if (_questProgress.cleared && !_questProgress.rewarded)
			AcSingleton<AcLobbyQuestManager>.Instance.Clear(_questProgress, null);
	}
}
