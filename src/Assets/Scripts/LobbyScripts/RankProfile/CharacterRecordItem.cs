/*
 * Fills one character's battle record row from a BattleRecordDetail: portrait, name, play and win
 * counts, mastery rank, average survival time, kills per game and rank points. Awake finds every
 * child label by a fixed hierarchy path, writes the localized captions and sets default values. If
 * any of those paths is missing from the prefab, Find returns null and Awake throws.
 */
using UnityEngine;
using BlackSurvival.Model;

public class CharacterRecordItem : MonoBehaviour 
{
	private UITexture		character_texture;
	private UILabel			characterName_label;
	private UILabel 		playCount_label;
    private UILabel 		winCount_label;
    private UILabel 		averageMasteryRank_label;
	private UILabel 		averageSurvivalTime_label;
	private UILabel 		killPerGame_label;
	private UILabel 		acheiveRP_label;

	void Awake()
	{
		character_texture 			= transform.Find("Image").GetComponent<UITexture>();
		characterName_label			= transform.Find("NameLabel").GetComponent<UILabel>();
		playCount_label 			= transform.Find("Grid/PlayLabel/Label").GetComponent<UILabel>();
        winCount_label 				= transform.Find("Grid/WinLabel/Label").GetComponent<UILabel>();

		transform.Find("Grid/ProficiencyLabel").GetComponent<UILabel>().text = LocalizationDB.Dynamic("Rank_Record_Character_Mastery");
        averageMasteryRank_label 	= transform.Find("Grid/ProficiencyLabel/Label").GetComponent<UILabel>();

		transform.Find("Grid/SurvivalTimeLabel").GetComponent<UILabel>().text = LocalizationDB.Dynamic("Rank_Record_Character_Survive");
        averageSurvivalTime_label 	= transform.Find("Grid/SurvivalTimeLabel/Label").GetComponent<UILabel>();

		transform.Find("Grid/KillGameLabel").GetComponent<UILabel>().text = LocalizationDB.Dynamic("Rank_Record_Character_KG");
		killPerGame_label			= transform.Find("Grid/KillGameLabel/Label").GetComponent<UILabel>();

		transform.Find("Grid/RPLabel").GetComponent<UILabel>().text = LocalizationDB.Dynamic("Rank_Record_Character_RP");
		acheiveRP_label				= transform.Find("Grid/RPLabel/Label").GetComponent<UILabel>();

		Init();
	}

	/// <summary>
	/// Defaults shown until data arrives: rank F, zero survival time, zero kills per game and zero
	/// RP.
	/// </summary>
	void Init()
	{
        SetAverageMasteryRank("F");
        SetAverageSurvivalTime(0);
        SetKillPerGameValue(0f);
		SetAcheiveRPValue(0);
	}	
   
	public void SetCharacterRecordItem(BattleRecordDetail battleRecordDetail)
	{
		character_texture.mainTexture			= GameDB.character.GetProfileSprite(battleRecordDetail.characterSkinType);
		characterName_label.text				= GameDB.character.GetCharacterName(battleRecordDetail.characterClass);
		playCount_label.text					= LocalizationDB.StringFormat("{0}회", battleRecordDetail.playCount);
        // {1:F0} prints the win percent with no decimals, so 33.3 becomes 33.
        winCount_label.text						= LocalizationDB.StringFormat("우승 {0}회({1:F0}%)", battleRecordDetail.winCount, battleRecordDetail.GetWinPercent());

		SetAverageMasteryRank(battleRecordDetail.GetMaysteryRank());
		SetAverageSurvivalTime(battleRecordDetail.GetAveragePlayTime());
		SetKillPerGameValue(battleRecordDetail.GetKillPerGameValue());
		SetAcheiveRPValue(battleRecordDetail.gainRankPoint);
	}
    /// <summary>
    /// Updates only the mastery rank, taking it from userRadarInfo; the other labels keep their
    /// current text.
    /// </summary>
    public void SetBattleData(BattleRecordDetail battleRecordDetail, UserRadarInfo userRadarInfo)
    {
        SetAverageMasteryRank(userRadarInfo.GetMasteryRank());
    }

    void SetAverageMasteryRank(string masteryRank)
    {
        averageMasteryRank_label.text				= masteryRank;
    }
    
    void SetAverageSurvivalTime(int time)
	{
		averageSurvivalTime_label.text				= AcTime.GetTimeToString(time, false, false, true, true, false);
	}

	void SetKillPerGameValue(float killPerGame)
	{
		// Passes 2 as the decimal-place count to the formatter.
		killPerGame_label.text						= StringUtil.GetNumberToDecimalPlace(killPerGame, 2);
	}

	void SetAcheiveRPValue(int rp)
	{
		// Adds the RP suffix after StringUtil's digit formatting of the point value.
		acheiveRP_label.text						= StringUtil.GetNumberToDigit(rp) + " RP";
	}
}
