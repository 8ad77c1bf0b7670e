/*
 * Shows the player's ranked season record as a scroll list of per-character entries and a fixed
 * set of five summary record items. Init finds the widgets, gives the scroll view its item prefab
 * and creates the summary items. SetData shows an empty-data state for herbivore-league players.
 * Otherwise it requests the current season battle record, keeps only battle mode 30 details,
 * builds (profile texture, name, detail) entries for the scroll view and renders the summary.
 * _ChangePart subscribes to the profile UI's tooltip event and _ClosePart unsubscribes.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using System.Collections.Generic;

public class AcUIL_ProfilePart_RankRecord : AcUIL_ProfilePart
{
    private GameObject _backgroundObject;
    private GameObject _recordObject;

    private AcUIScrollView _scrollView;
    /// <summary>
    /// One entry per mode 30 detail: the character's profile texture, its name and the detail
    /// itself. The list is cleared and rebuilt on each successful response.
    /// </summary>
    private List<Tuple<Texture, string, BattleRecordDetail>> _characterRankItemList = new List<Tuple<Texture, string, BattleRecordDetail>>();

    private List<AcUIL_ProfileRecordItem> _recordItemList = new List<AcUIL_ProfileRecordItem>();
    /// <summary>
    /// Fixed order of the summary rows, all rendered with the RANK mode.
    /// </summary>
    private readonly List<AcE_PROFILE_RECORD_ITEM_TYPE> _recordTypeList = new List<AcE_PROFILE_RECORD_ITEM_TYPE>
    {
        AcE_PROFILE_RECORD_ITEM_TYPE.TOP_RANK,
        AcE_PROFILE_RECORD_ITEM_TYPE.PLAY,
        AcE_PROFILE_RECORD_ITEM_TYPE.WIN,
        AcE_PROFILE_RECORD_ITEM_TYPE.AVERAGE_RANK,
        AcE_PROFILE_RECORD_ITEM_TYPE.TOTAL_KILL
    };

    private UIGrid _recordGrid;

    private const string RANK_CHARACTER_RECORD_ITEM_PREFABS = "UIL_Profile_RankRecord_CharacterItem";

    public override void _ChangePart()
    {
        base._ChangePart();
        // Must be paired with the removal in _ClosePart; otherwise the handler is added again on
        // each change.
        AcSingleton<AcUIManager>.Instance.p_profileUI.onShowToolTip += ShowTitleTip;
    }

    public override void _ClosePart()
    {
        AcSingleton<AcUIManager>.Instance.p_profileUI.onShowToolTip -= ShowTitleTip;
    }

    public override bool _OnBack()
    {
        return false;
    }

    public override void Init(bool isActiveTitle, bool isActiveTip, string titleText = "")
    {
        base.Init(isActiveTitle, isActiveTip, titleText);

        _backgroundObject = AcGameObject.FindChild(gameObject, "Sprite_BG");
        _recordObject = AcGameObject.FindChild(gameObject, "Record");
        AcGameObject.FindComponent(gameObject, "ScrollView", ref _scrollView);
        AcGameObject.FindComponent(_recordObject, "Grid_RecordItem", ref _recordGrid);

        _scrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab(RANK_CHARACTER_RECORD_ITEM_PREFABS));

        // Starts from the current count, so items are created only while the pool is smaller than
        // the type list.
        for (var i = _recordItemList.Count; i < _recordTypeList.Count; i++)
        {
            var recordItem =
                AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_ProfileRecordItem>(_recordGrid.transform,
                    PROFILE_RECORD_ITEM_PREFABS);
            _recordItemList.Add(recordItem);
            recordItem.Init();
        }

        _recordGrid.Reposition();
    }


    protected override void SetData()
    {
        // Herbivore-league players get the empty state without a request being sent.
        if (AcSingleton<AcPlayerInfo>.Instance.IsHerbivoreLeague)
        {
            SetNoData();
            return;
        }

        // The panels are shown before the request returns; SetNoData hides them again if no mode
        // 30 details arrive.
        _backgroundObject.SetActive(true);
        _recordObject.SetActive(true);

        AcSingleton<AcStatisticsManager>.Instance.RequestSeasonBattleRecord(AcE_STATISTICS_TYPE.CURRENT_SEASON_BATTLE_RECORD, (res, err) =>
        {
            if (err != null)
            {
                return;
            }

            if (res.recordDetailList != null && res.battleRecord != null)
            {
                _cachingBattleRecord = res.battleRecord;

                _characterRankItemList.Clear();
                // Only battle mode 30 details count as ranked records here.
                _cachingRecordDetailList = res.recordDetailList.FindAll(x => x.battleMode == 30);

                if (_cachingRecordDetailList.Count <= 0)
                {
                    SetNoData();
                    return;
                }

                _cachingRecordDetailList.ForEach(x =>
                {
                    var c = GameDB.character.Find(x.characterClass);

                    // Each entry pairs the detail with its character's profile texture and name.
                    _characterRankItemList.Add(new Tuple<Texture, string, BattleRecordDetail>(c.ProfileTexture, c.Name, x));
                });

                if (_characterRankItemList.Count > 0)
                {
                    _scrollView.gameObject.SetActive(true);
                    _scrollView.SetData(_characterRankItemList);
                    _recordGrid.gameObject.SetActive(true);
                    SetRankDetail();
                }
            }
        });
    }

    /// <summary>
    /// Shows the empty-record tooltip to the left of the target, unless the tooltip box is already
    /// showing.
    /// </summary>
    public override void ShowTitleTip(GameObject target)
    {
        if (!AcSingleton<AcUIManager>.Instance.p_tooltipBox.isActiveAndEnabled)
        {
            AcSingleton<AcUIManager>.Instance.p_tooltipBox.ShowMessageFromGameText("PROFILE_CHARACTER_RECORD_EMPTYDATA_02", target, E_DIRECTION.Left);
        }
    }

    private void SetRankDetail()
    {
        for (var i = 0; i < _recordItemList.Count; i++)
        {
            if (i >= _recordTypeList.Count)
            {
                _recordItemList[i].gameObject.SetActive(false);
            }
            else
            {
                RenderRecordItem(_recordItemList[i], _recordTypeList[i], AcE_PROFILE_GAME_MODE.RANK);
            }
        }
    }

    /// <summary>
    /// Hides every record widget and has the profile UI show the empty-record message.
    /// </summary>
    private void SetNoData()
    {
        _backgroundObject.SetActive(false);
        _recordObject.SetActive(false);
        _scrollView.gameObject.SetActive(false);
        _recordGrid.gameObject.SetActive(false);
        AcSingleton<AcUIManager>.Instance.p_profileUI.SetNoData(true, LocalizationDB.Dynamic("PROFILE_RECORD_EMPTYDATA_02"));
    }
}
