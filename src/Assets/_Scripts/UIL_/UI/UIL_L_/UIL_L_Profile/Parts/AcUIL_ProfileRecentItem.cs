/*
 * One row of the recent-games list, showing one BattleHistory with an expandable detail section.
 * Init must run once before SetData. It finds the child widgets, lets drags on the row button
 * scroll the list, initializes the equipment slots already in the prefab and the detail extension,
 * and wires the click. SetData fills the character, perk, potential skill, tag, local date, result
 * text, survival time and equipment, and keeps the history for later. A click toggles _isSelected;
 * the first selection fills the extension once, and a coroutine keeps the parent table
 * repositioning while the animation plays. Clear resets both flags and hides the extension.
 */
using System.Collections;
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_ProfileRecentItem : MonoBehaviour
{
    /// <summary>
    /// While the select or deselect animation plays, this table is flagged to reposition every
    /// frame.
    /// </summary>
    private UITable _parentsTable;
    private Animator _animator;

    // default
    private UITexture _characterTexture;
    private UISprite  _perkSprite;
    private UISprite  _potentialSprite;

    private UILabel _tagLabel;
    /// <summary>
    /// Every tag background sprite gets the same tag color.
    /// </summary>
    private List<UISprite> _tagSpriteList = new List<UISprite>();

    private UILabel _battleDateLabel;

    private UIGrid  _scoreGrid;
    private UILabel _teamScoreLabel;
    private UILabel _rankScoreLabel;

    private UILabel _battleTimeLabel;

    private UIGrid _equipGrid;
    /// <summary>
    /// Slots are found in the prefab, not created, so their number is fixed. SetData logs and stops
    /// when a history lists more codes than there are slots.
    /// </summary>
    private List<AcUIL_ProfileEquipmentItem> _equipmentItemList = new List<AcUIL_ProfileEquipmentItem>();

    // detail extension
    private AcUIL_ProfileRecentItemExtension _detailExtension;

    /// <summary>
    /// Last history bound by SetData; SetDetailHistory uses it when the row is clicked.
    /// </summary>
    private BattleHistory _bindBattleHistory;
    private bool          _isSelected;
    /// <summary>
    /// True once the extension has been filled. Only Clear resets it; SetData does not.
    /// </summary>
    private bool          _isDetailInit;

    public void Init(AcUIScrollView scrollView, UITable table)
    {
        var button = AcGameObject.FindComponent<AcUIButton>(gameObject, "Btn_Default");
        // Drags that start on the row button move the list's scroll view.
        button.GetComponent<UIDragScrollView>().scrollView = scrollView;
        _parentsTable = table;

        _animator = gameObject.GetComponent<Animator>();

        AcGameObject.FindComponent(gameObject, "Texture_Character", ref _characterTexture);
        AcGameObject.FindComponent(gameObject, "Sprite_Perk", ref _perkSprite);
        AcGameObject.FindComponent(gameObject, "Sprite_Potential", ref _potentialSprite);

        var tagObject = AcGameObject.FindChild(gameObject, "Tag");
        AcGameObject.FindComponent(tagObject, "Label", ref _tagLabel);

        List<GameObject> tagBgObjList = new List<GameObject>();
        AcGameObject.FindChilds(tagObject, "Sprite_Bg", ref tagBgObjList);
        // Maps each found background object to its UISprite.
        _tagSpriteList             = tagBgObjList.ConvertAll(x => x.GetComponent<UISprite>());

        AcGameObject.FindComponent(gameObject, "Label_Date", ref _battleDateLabel);

        AcGameObject.FindComponent(gameObject, "Grid_RankLabel", ref _scoreGrid);
        AcGameObject.FindComponent(_scoreGrid.gameObject, "Label_Team", ref _teamScoreLabel);
        AcGameObject.FindComponent(_scoreGrid.gameObject, "Label_Rank", ref _rankScoreLabel);

        AcGameObject.FindComponent(gameObject, "Label_Time", ref _battleTimeLabel);

        List<GameObject> objList = new List<GameObject>();
        GameObject equipObject = AcGameObject.FindChild(gameObject, "Grid_Equipment");
        AcGameObject.FindChilds(equipObject, "UIL_Profile_RecentGamesItem_Equipment", ref objList);

        _equipmentItemList = objList.ConvertAll(x => x.GetComponent<AcUIL_ProfileEquipmentItem>());
        _equipmentItemList.ForEach(x => x.Init(scrollView));

        // extension
        AcGameObject.FindComponent(gameObject, "Selected", ref _detailExtension);
        _detailExtension.Init(scrollView);

        // event
        button.EventClick(OnClickItem);
    }

    public void Clear()
    {
        _detailExtension.Clear();
        _isSelected = false;
        _isDetailInit = false;
    }

    public void SetData(BattleHistory battleHistory, bool isSelected)
    {
        // A null history leaves the row showing its previous content.
        if (battleHistory == null)
            return;

        _bindBattleHistory = battleHistory;

        _characterTexture.mainTexture = GameDB.character.GetProfileSprite(battleHistory.characterSkinType);

        var perkData = battleHistory.GetPerkData();
        if (perkData != null)
        {
            _perkSprite.spriteName = perkData.GetPerkIconName_Main();
        }
        else
        {
            _perkSprite.spriteName = string.Empty;
        }

        // A potentialSkill of 0 or less means none, so the sprite name becomes empty.
        _potentialSprite.spriteName = (battleHistory.potentialSkill > 0 
            ? GameDB.skill.Find(battleHistory.potentialSkill).GetIconSprite()
            : string.Empty);

        var (tagValue, tagColor)    = battleHistory.GetBattleTagInfo();
        _tagLabel.text              = tagValue;
        _tagSpriteList.ForEach(x => x.color = tagColor);

        // battleDtm is shown in local time. The {n:00} formats pad to two digits, so month 3 and
        // minute 5 appear as 03 and 05.
        var battleDate = battleHistory.battleDtm.ToLocalTime();
        _battleDateLabel.text       = string.Format("{0}-{1:00}-{2:00} {3:00}:{4:00}", battleDate.Year, battleDate.Month, battleDate.Day, battleDate.Hour, battleDate.Minute);

        if (battleHistory.IsTeamMode())
        {
            _teamScoreLabel.gameObject.SetActive(true);
            // NGUI color tags draw the red score first and the blue score second, each padded to
            // two digits; scores 7 and 12 give 07 : 12.
            _teamScoreLabel.text = (string.Format("[B24142]{0:00}[-] : [0D7B90]{1:00}[-]", battleHistory.redTeamScore, battleHistory.blueTeamScore));
            _rankScoreLabel.text = GetTeamRank(battleHistory.teamNumber, battleHistory.redTeamScore, battleHistory.blueTeamScore);
            // The label color follows isWin, separately from the text that GetTeamRank works out
            // from the scores.
            _rankScoreLabel.color = battleHistory.isWin ? AcColorUtil.WIN_RANK_LABEL : AcColorUtil.DEFAULT_RANK_LABEL;
        }
        else
        {
            // In a tournament the team label slot shows the stage text instead of a score.
            if (AcEnum.ConvertInt<PlayMode>(battleHistory.gameMode) == PlayMode.TOURNURMENT)
            {
                _teamScoreLabel.gameObject.SetActive(true);
                var stage = AcSingleton<AcTournamentManager>.Instance.IsFinalStage(battleHistory.tournamentStage)
                        ? LocalizationDB.Dynamic("TOURNAMENT_FINAL")
                        : LocalizationDB.Dynamic("TOURNAMENT_PRELIMINARY");
                _teamScoreLabel.text = LocalizationDB.StringFormat("TOURNAMENT_11", stage);
            }
            else
            {
                _teamScoreLabel.gameObject.SetActive(false);
            }
            _rankScoreLabel.text = LocalizationDB.StringFormat("최종 {0}위", battleHistory.rank);
        }
        _scoreGrid.Reposition();

        // Only the Minutes and Seconds components are shown; 754 seconds gives 12 and 34.
        var time = System.TimeSpan.FromSeconds(battleHistory.playTimeSeconds);
        _battleTimeLabel.text = LocalizationDB.StringFormat("{0}분 {1}초 생존", time.Minutes, time.Seconds);

        var equipItemCodeList = battleHistory.GetEquipmentList();
        // A code of 0, or a code that GameDB.item cannot find, clears that slot.
        for (int i = 0; i < equipItemCodeList.Count; i++)
        {
            if (i >= _equipmentItemList.Count)
            {
                AcLogger.LogError($"[AcUIL_RecentGameItem.SetData] Wrong equipmentList Count || {i}");
                break;
            }

            if (equipItemCodeList[i] == 0)
            {
                _equipmentItemList[i].Clear();
                continue;
            }

            var itemData = GameDB.item.Find(equipItemCodeList[i]);
            if (itemData == null)
            {
                _equipmentItemList[i].Clear();
                continue;
            }

            _equipmentItemList[i].SetData(itemData);
        }

        // A row bound as selected fills its extension at once, without playing the animation.
        if (isSelected)
        {
            SetDetailHistory();
        }
    }

    /// <summary>
    /// Reads the result from the player's side. With red 5 and blue 3, team RED gets the win key
    /// and team BLUE the loss key. Equal scores give the draw key, and team NONE gives "???".
    /// </summary>
    private string GetTeamRank(int teamNumber, int redTeamScore, int blueTeamScore)
    {
        var team = AcEnum.ConvertInt<TeamNumber>(teamNumber);
        if (team == TeamNumber.NONE)
            return "???";

        if (redTeamScore > blueTeamScore)
            return LocalizationDB.Dynamic(team == TeamNumber.RED ? "승리" : "패배");
        else if (redTeamScore < blueTeamScore)
            return LocalizationDB.Dynamic(team == TeamNumber.RED ? "패배" : "승리");
        else
            return LocalizationDB.Dynamic("무승부");
    }

    private void OnClickItem()
    {
        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN);

        if (!_isSelected)
        {
            // The extension is filled before the select animation so that it has content when it
            // opens; deselecting keeps the content.
            SetDetailHistory();
            StartCoroutine(PlaySelectAnimation("Select", 0.05f));
        }
        else
        {
            StartCoroutine(PlaySelectAnimation("DeSelect", 0.05f));

        }
        // Flipped after the coroutine starts; the coroutine itself never reads it.
        _isSelected = !_isSelected;
    }

    private void SetDetailHistory()
    {
        if (_bindBattleHistory == null)
        {
            AcLogger.LogError("[AcUIL_RecentGameItem.OpenDetailHistory] _bindBattleHistory is Null");
            return;
        }

        // Already filled for this row, so it is not filled again.
        if (_isDetailInit)
            return;

        _detailExtension.SetData(_bindBattleHistory);
        _isDetailInit = true;
    }

    private IEnumerator PlaySelectAnimation(string animState, float checkTime = 0.05f)
    {
        if (!string.IsNullOrEmpty(animState))
        {
            // Without an animator or a parent table, no animation plays and no repositioning
            // happens.
            if (_animator == null || _parentsTable == null)
            {
                yield break;
            }

            _animator.Play(animState);

            // Gives the Animator time to enter the requested state, so the check below sees that
            // state and not the previous one.
            yield return new WaitForSeconds(0.1f);

            var stateInfo = _animator.GetCurrentAnimatorStateInfo(0);
            // Runs once per frame until the state changes or normalizedTime reaches 1, and flags
            // the table to reposition on each pass.
            while (stateInfo.IsName(animState) && stateInfo.normalizedTime < 1.0f)
            {
                stateInfo = _animator.GetCurrentAnimatorStateInfo(0);
                _parentsTable.repositionNow = true;

                yield return null;
            }
        }
    }
}
