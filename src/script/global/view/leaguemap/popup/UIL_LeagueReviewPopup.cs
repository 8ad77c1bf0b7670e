/*
 * Season review popup. Awake localizes the static labels, caches the value labels and the skin
 * renderer, stacks two radar charts under Graph, and wires the tip, detail, back and home buttons.
 * Both overlays start hidden. _SetData takes an AllBattleRecordResult and feeds league-average and
 * personal radar info to the charts and the history box. It also sums the per-character detail
 * records into totals and picks a top character for each category. Small Update helpers then write
 * each label. The tip object and the history box are shared by the back, tip, detail and close
 * paths.
 */
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_SeasonReviewPopup : AcUIPopup
{
	private RadarChart _league_radarChart;
	private RadarChart _my_radarChart;
	private SkinRenderer _top_playerCharacter_skinrenderer;

	private GameObject _tip_obj;
	private AcUIL_ProfileLeagueHistory _leagueHistory;

	#region My Data
	private UILabel _bestTier_label;
	private UILabel _playCount_label;
	private UILabel _playerKillCount_label;
	private UILabel _playerAttackCount_label;
	private UILabel _playerMeetingCount_label;

	private UILabel _winRate_label;
	private UILabel _playerDamage_label;
	private UILabel _animalsKillCount_label;
	private UILabel _searchCount_label;
	private UILabel _moveCount_label;
	#endregion My Data


	#region Top Character Data
	private UILabel _top_playCharacterCount_label;
	private UILabel _top_playCharacterName_label;

	private UILabel _top_playerKillCount_label;
	private UILabel _top_playerKillCharacterName_label;

	private UILabel _top_animalKillCount_label;
	private UILabel _top_animalKillCharacterName_label;

	private UILabel _top_useActiveSkillCount_label;
	private UILabel _top_useActiveSkillCharacterName_label;

	private UILabel _top_playerDamageCount_label;
	private UILabel _top_playerDamageCharacterName_label;
	#endregion Top Character Data

	protected override void _Awake()
	{
		AcGameObject.FindComponent<SkinRenderer>(gameObject, "SkinRenderer", out _top_playerCharacter_skinrenderer);
		GameObject findObj = AcGameObject.FindChild(gameObject, "Title");
		AcSingleton<AcUIManager>.Instance.SetUILabel(findObj, "Label", "Season_Review_Title", true);

		findObj = AcGameObject.FindChild(gameObject, "Graph");
		// Both charts use the same prefab, parent, 90-degree rotation and local position, so the
		// league-average and personal shapes overlap on the same axes.
		_league_radarChart = AcSingleton<AcUIManager>.Instance.CreateUI<RadarChart>(findObj.transform, "UIL_RadarChart");
		_league_radarChart.transform.localRotation = Quaternion.Euler(0, 0, 90);
		_league_radarChart.transform.localPosition = new Vector3(-1,-1,0);

		_my_radarChart = AcSingleton<AcUIManager>.Instance.CreateUI<RadarChart>(findObj.transform, "UIL_RadarChart");
		_my_radarChart.transform.localRotation = Quaternion.Euler(0, 0, 90);
		_my_radarChart.transform.localPosition = new Vector3(-1, -1, 0);

		// The five axis captions around the two overlapping charts.
		AcSingleton<AcUIManager>.Instance.SetUILabel(findObj, "Label_01", "Rank_Record_Chart_Grow", true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(findObj, "Label_02", "Rank_Record_Chart_Animal", true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(findObj, "Label_03", "Rank_Record_Chart_Mastery", true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(findObj, "Label_04", "Rank_Record_Chart_Battle", true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(findObj, "Label_05", "Rank_Record_Chart_Survive", true);

		findObj = AcGameObject.FindChild(gameObject, "Guide_01");
		AcSingleton<AcUIManager>.Instance.SetUILabel(findObj, "Label", "Season_Review_Chart_League", true);

		findObj = AcGameObject.FindChild(gameObject, "Guide_02");
		AcSingleton<AcUIManager>.Instance.SetUILabel(findObj, "Label", "Season_Review_Chart_User", true);

		findObj = AcGameObject.FindChild(gameObject, "TopRight");
		AcUIButton.EventClick(findObj, "Tip", OnClick_Btn_Tip, AcE_SOUND_FX_TYPE.UI_BTN);
		_tip_obj = AcGameObject.FindChild(findObj, "TipLabel");
		AcSingleton<AcUIManager>.Instance.SetUILabel(_tip_obj, "Label", "Season_Review_Tooltip", true);
		// findObj is still TopRight here, so DetailView and its Box are looked up under TopRight,
		// not under the popup root.
		findObj = AcGameObject.FindChild(findObj, "DetailView");
		AcGameObject.FindComponent<AcUIL_ProfileLeagueHistory>(findObj, "Box", out _leagueHistory);
		// EventClick returns the button object, which is then used to find its caption label.
		GameObject detailButton_obj = AcUIButton.EventClick(findObj, "Button", OnClick_Btn_Detail, AcE_SOUND_FX_TYPE.UI_BTN);
		AcSingleton<AcUIManager>.Instance.SetUILabel(detailButton_obj, "Label", "Season_Review_Detail", true);

		#region Box_01 My Data Score
		findObj = AcGameObject.FindChild(gameObject, "Box_01");

		GameObject categoryObj = AcGameObject.FindChild(findObj, "Category");
		AcSingleton<AcUIManager>.Instance.SetUILabel(categoryObj, "Label_01", "Season_Review_Top_Tier", true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(categoryObj, "Label_02", "Season_Review_Play_Count", true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(categoryObj, "Label_03", "Season_Review_Player_Kill_Count", true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(categoryObj, "Label_04", "Season_Review_Player_Attack_Count", true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(categoryObj, "Label_05", "Season_Review_Player_Find_Count", true);

		GameObject dataObj = AcGameObject.FindChild(findObj, "Data");
		AcGameObject.FindComponent<UILabel>(dataObj, "Label_01", out _bestTier_label);
		AcGameObject.FindComponent<UILabel>(dataObj, "Label_02", out _playCount_label );
		AcGameObject.FindComponent<UILabel>(dataObj, "Label_03", out _playerKillCount_label );
		AcGameObject.FindComponent<UILabel>(dataObj, "Label_04", out _playerAttackCount_label );
		AcGameObject.FindComponent<UILabel>(dataObj, "Label_05", out _playerMeetingCount_label );
		#endregion Box_01 My Data Score

		#region Box_02 My Data Score
		findObj = AcGameObject.FindChild(gameObject, "Box_02");

		categoryObj = AcGameObject.FindChild(findObj, "Category");
		AcSingleton<AcUIManager>.Instance.SetUILabel(categoryObj, "Label_01", "Season_Review_Win_Rate", true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(categoryObj, "Label_02", "Season_Review_Player_Damage", true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(categoryObj, "Label_03", "Season_Review_Animal_Kill_Count", true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(categoryObj, "Label_04", "Season_Review_Search_Count", true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(categoryObj, "Label_05", "Season_Review_Move_Count", true);

		dataObj = AcGameObject.FindChild(findObj, "Data");
		AcGameObject.FindComponent<UILabel>(dataObj, "Label_01", out _winRate_label );
		AcGameObject.FindComponent<UILabel>(dataObj, "Label_02", out _playerDamage_label );
		AcGameObject.FindComponent<UILabel>(dataObj, "Label_03", out _animalsKillCount_label );
		AcGameObject.FindComponent<UILabel>(dataObj, "Label_04", out _searchCount_label );
		AcGameObject.FindComponent<UILabel>(dataObj, "Label_05", out _moveCount_label );
		#endregion Box_02 My Data Score

		#region Box_03 Top Character Data
		findObj = AcGameObject.FindChild(gameObject, "Box_03");

		categoryObj = AcGameObject.FindChild(findObj, "Category");
		AcSingleton<AcUIManager>.Instance.SetUILabel(categoryObj, "Label_01", "Season_Review_Top_Character_Count", true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(categoryObj, "Label_02", "Season_Review_Top_Player_Kill", true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(categoryObj, "Label_03", "Season_Review_Top_Animal_Kill", true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(categoryObj, "Label_04", "Season_Review_Top_Skill", true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(categoryObj, "Label_05", "Season_Review_Top_Player_Damage", true);

		dataObj = AcGameObject.FindChild(findObj, "Data_01");
		AcGameObject.FindComponent<UILabel>(dataObj, "Label_01", out _top_playCharacterCount_label );
		AcGameObject.FindComponent<UILabel>(dataObj, "Label_02", out _top_playerKillCount_label );
		AcGameObject.FindComponent<UILabel>(dataObj, "Label_03", out _top_animalKillCount_label );
		AcGameObject.FindComponent<UILabel>(dataObj, "Label_04", out _top_useActiveSkillCount_label );
		AcGameObject.FindComponent<UILabel>(dataObj, "Label_05", out _top_playerDamageCount_label );

		dataObj = AcGameObject.FindChild(findObj, "Data_02");
		AcGameObject.FindComponent<UILabel>(dataObj, "Label_01", out _top_playCharacterName_label );
		AcGameObject.FindComponent<UILabel>(dataObj, "Label_02", out _top_playerKillCharacterName_label );
		AcGameObject.FindComponent<UILabel>(dataObj, "Label_03", out _top_animalKillCharacterName_label );
		AcGameObject.FindComponent<UILabel>(dataObj, "Label_04", out _top_useActiveSkillCharacterName_label );
		AcGameObject.FindComponent<UILabel>(dataObj, "Label_05", out _top_playerDamageCharacterName_label );
		#endregion Box_03 Top Character Data
		
		findObj = AcGameObject.FindChild(gameObject, "NaviBar");
		AcUIButton.EventClick(findObj, "BTN_Back", OnClick_Btn_Close, AcE_SOUND_FX_TYPE.UI_BTN);
		AcUIButton.EventClick(findObj, "BTN_Home", OnClick_Btn_Home, AcE_SOUND_FX_TYPE.UI_BTN);


		// The popup opens with neither the tip nor the history box showing.
		_tip_obj.SetActive(false);
		_leagueHistory.Close();
	}

	/// <summary>
	/// Closes one overlay per back press, the tip before the history box, and returns true to
	/// report the press as handled. Returns false only when neither overlay is open.
	/// </summary>
	protected override bool _OnBack()
	{
		if(_tip_obj.activeSelf == true)
		{
			_tip_obj.SetActive(false);

			return true;
		}

		if(_leagueHistory.isActiveAndEnabled == true)
		{
			_leagueHistory.Close();

			return true;
		}

		return false;
	}

	protected override void _SetData(object data)
	{
		if (data is BattleApi.AllBattleRecordResult recordResult)
		{
			if (recordResult == null)
				recordResult = new BattleApi.AllBattleRecordResult();

			// The league average is taken for the league that contains the player's best league
			// point, the same league whose name UpdateBestTier shows.
			var radarInfoLeagueAverage = recordResult.GetLeagueAverageRadarInfo((League)GameDB.league.GetLeagueByPoint(recordResult.battleRecord.bestLeaguePoint));
			var radarInfoMyAverage = recordResult.GetMyAverageRadarInfo();

			_leagueHistory.SetData(radarInfoLeagueAverage, radarInfoMyAverage);

			_league_radarChart.SetData(RadarChart.ChartType.LeagueAverage, RadarChart.RadarSize.SeasonReview, radarInfoLeagueAverage);
			_my_radarChart.SetData(RadarChart.ChartType.My, RadarChart.RadarSize.SeasonReview, radarInfoMyAverage);

			// Each value and character pair stays 0 and 0 unless some record has a value above
			// zero.
			int playMaxCount = 0;
			int playMaxCount_Character = 0;
			int topPlayerKillCount = 0;
			int topPlayerKillCount_Character = 0;
			int topMonsterKillCount = 0;
			int topMonsterKillCount_Character = 0;
			int topActiveSkillCount = 0;
			int topActiveSkillCount_Character = 0;
			int topPlayerHitDamage = 0;
			int topPlayerHitDamage_Character = 0;

			//내 정보 총 데이터 합 구하기
			BattleRecordDetail playerData = new BattleRecordDetail();
			// Totals add up every record. The top picks use strict less-than, so on a tie the
			// earlier record wins. For example, play counts 5, 8, 8 keep the character of the
			// first 8.
			foreach (BattleRecordDetail detail in recordResult.recordDetailList)
			{
				playerData.playCount += detail.playCount;
				playerData.playerKillCount += detail.playerKillCount;
				playerData.attackEnemyCount += detail.attackEnemyCount;
				playerData.findEnemyCount += detail.findEnemyCount;
				playerData.winCount += detail.winCount;
				playerData.playerHitDamage += detail.playerHitDamage;
				playerData.monsterKillCount += detail.monsterKillCount;
				playerData.searchCount += detail.searchCount;
				playerData.shiftFieldCount += detail.shiftFieldCount;

				if (playMaxCount < detail.playCount)
				{
					playMaxCount = detail.playCount;
					playMaxCount_Character = detail.characterClass;
				}

				if (topPlayerKillCount < detail.topPlayerKillCount)
				{
					topPlayerKillCount = detail.topPlayerKillCount;
					topPlayerKillCount_Character = detail.characterClass;
				}

				if (topMonsterKillCount < detail.topMonsterKillCount)
				{
					topMonsterKillCount = detail.topMonsterKillCount;
					topMonsterKillCount_Character = detail.characterClass;
				}

				// Combat and field active-skill uses count together, so 3 combat plus 4 field
				// gives 7 for this record.
				int detailActiveSkillCount = detail.topActiveSkillCombat + detail.topActiveSkillField;
				if(topActiveSkillCount < detailActiveSkillCount)
				{
					topActiveSkillCount = detailActiveSkillCount;
					topActiveSkillCount_Character = detail.characterClass;
				}

				if(topPlayerHitDamage < detail.topPlayerHitDamage)
				{
					topPlayerHitDamage = detail.topPlayerHitDamage;
					topPlayerHitDamage_Character = detail.characterClass;
				}
			}

			UpdateBestTier(recordResult.battleRecord.bestLeaguePoint);
			UpdatePlayCount(playerData.playCount);
			UpdatePlayerKillCount(playerData.playerKillCount);
			UpdatePlayerAttackCount(playerData.attackEnemyCount);
			UpdatePlayerMeetingCount(playerData.findEnemyCount);
			UpdateWinRate(playerData.playCount, playerData.winCount);
			UpdatePlayerDamage(playerData.playerHitDamage);
			UpdateAnimalsKillCount(playerData.monsterKillCount);
			UpdateSearchCount(playerData.searchCount);
			UpdateMoveCount(playerData.shiftFieldCount);
			UpdateTopPlayCharacter(playMaxCount, playMaxCount_Character);
			UpdateTopPlayerKill(topPlayerKillCount, topPlayerKillCount_Character);
			UpdateTopAnimalKill(topMonsterKillCount, topMonsterKillCount_Character);
			UpdateTopUseActiveSkill(topActiveSkillCount, topActiveSkillCount_Character);
			UpdateTopPlayerDamage(topPlayerHitDamage, topPlayerHitDamage_Character);
		}
	}

	/// <summary>
	/// Hides both overlays, so the next opening starts without them.
	/// </summary>
	protected override void _Close()
	{
		_tip_obj.SetActive(false);
		_leagueHistory.Close();
	}

	/// <summary>
	/// Maps the point to a league and shows that league's name from GameDB.
	/// </summary>
	private void UpdateBestTier(int rp)
	{
		League league = (League)GameDB.league.GetLeagueByPoint(rp);
		_bestTier_label.text = GameDB.league.Find(league).name;
	}
	private void UpdatePlayCount(int count)
	{
		_playCount_label.text = LocalizationDB.StringFormat("{0}회", StringUtil.GetNumberToDigit(count));
	}
	private void UpdatePlayerKillCount(int count)
	{
		_playerKillCount_label.text = LocalizationDB.StringFormat("Season_Review_Kill", StringUtil.GetNumberToDigit(count));
	}
	private void UpdatePlayerAttackCount(int count)
	{
		_playerAttackCount_label.text = LocalizationDB.StringFormat("{0}회", StringUtil.GetNumberToDigit(count));
	}
	private void UpdatePlayerMeetingCount(int count)
	{
		_playerMeetingCount_label.text = LocalizationDB.StringFormat("{0}회", StringUtil.GetNumberToDigit(count));
	}
	/// <summary>
	/// Both counts must be positive, so zero plays gives 0% with no division. 7 wins in 20 plays
	/// gives 35%, and F0 rounds 2 in 3 (66.67) to "67%".
	/// </summary>
	private void UpdateWinRate(int playCount, int winCount)
	{
		float winRate = 0;
		if (winCount > 0 && playCount > 0)
			winRate = (float)winCount / (float)playCount * 100;

		_winRate_label.text = $"{winRate:F0}%";
	}
	private void UpdatePlayerDamage(int damage)
	{
		_playerDamage_label.text = StringUtil.GetNumberToDigit(damage);
	}
	private void UpdateAnimalsKillCount(int count)
	{
		_animalsKillCount_label.text = LocalizationDB.StringFormat("Season_Review_Kill", StringUtil.GetNumberToDigit(count));
	}
	private void UpdateSearchCount(int count)
	{
		_searchCount_label.text = LocalizationDB.StringFormat("{0}회", StringUtil.GetNumberToDigit(count));
	}
	private void UpdateMoveCount(int count)
	{
		_moveCount_label.text = LocalizationDB.StringFormat("{0}회", StringUtil.GetNumberToDigit(count));
	}
	/// <summary>
	/// Besides the labels, this also drives the character skin. The skin ID is characterClass * 100
	/// + 1, so class 12 gives 1201.
	/// </summary>
	private void UpdateTopPlayCharacter(int count, int characterClass)
	{
		_top_playCharacterCount_label.text = LocalizationDB.StringFormat("{0}회", StringUtil.GetNumberToDigit(count));
		_top_playCharacterName_label.text = GameDB.character.GetCharacterName(characterClass);

		int characterID = characterClass * 100 + 1;

		_top_playerCharacter_skinrenderer.SetSkinForSeasonReview(characterID, false);
	}
	private void UpdateTopPlayerKill(int count, int characterClass)
	{
		_top_playerKillCount_label.text = LocalizationDB.StringFormat("Season_Review_Kill", StringUtil.GetNumberToDigit(count));
		_top_playerKillCharacterName_label.text = GameDB.character.GetCharacterName(characterClass);
	}
	private void UpdateTopAnimalKill(int count, int characterClass)
	{
		_top_animalKillCount_label.text = LocalizationDB.StringFormat("{0}회", StringUtil.GetNumberToDigit(count));
		_top_animalKillCharacterName_label.text = GameDB.character.GetCharacterName(characterClass);
	}
	private void UpdateTopUseActiveSkill(int count, int characterClass)
	{
		_top_useActiveSkillCount_label.text = LocalizationDB.StringFormat("{0}회", StringUtil.GetNumberToDigit(count));
		_top_useActiveSkillCharacterName_label.text = GameDB.character.GetCharacterName(characterClass);
	}
	private void UpdateTopPlayerDamage(int damage, int characterClass)
	{
		_top_playerDamageCount_label.text = StringUtil.GetNumberToDigit(damage);
		_top_playerDamageCharacterName_label.text = GameDB.character.GetCharacterName(characterClass);
	}



	/// <summary>
	/// Ignored while the history box is open. Otherwise it toggles the tip, so at most one overlay
	/// is shown from these buttons.
	/// </summary>
	private void OnClick_Btn_Tip()
	{
		if (_leagueHistory.isActiveAndEnabled == true)
			return;

		_tip_obj.SetActive(!_tip_obj.activeInHierarchy);
	}
	
	/// <summary>
	/// Hides the tip first, then toggles the history box.
	/// </summary>
	private void OnClick_Btn_Detail()
	{
		if (_tip_obj.activeSelf == true)
			_tip_obj.SetActive(false);

		if (_leagueHistory.IsOpend() == true)
		{
			_leagueHistory.Close();
			return;
		}

		_leagueHistory.Open();
	}
	private void OnClick_Btn_Close()
	{
		Close();
	}
	/// <summary>
	/// Closes the popup before switching to the lobby scene.
	/// </summary>
	private void OnClick_Btn_Home()
	{
		Close();
		AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Lobby);
	}

}
