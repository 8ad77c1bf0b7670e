/*
 * Drives the single-play section of the game ready screen, where the player picks the tutorial
 * scenario, the combat scenario or an AI match. Awake wires the three mode buttons and the mission
 * info panel. Each button handler passes a callback to the parent AcUIL_GameReady's CheckMode that
 * highlights the button and, for the two scenarios, calls SetScenarioData with the scenario code.
 * That method loads the clear summaries for all scenarios once, fetches and caches the chosen
 * scenario's task details, then hands the task to the TaskInfo overload, which fills the goal and
 * reward lines and the clear marks.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class AcUIL_GameReadyPart_SinglePlay : AcUIPart
{
    // Title
    private GameObject _modeTitleObj = null;
    private UILabel _modeTitleLabel = null;
    // Btn
    private TweenRotation _tutorialBtnTweenRotation = null;
    private GameObject _tutorialBtnSelectedObj = null;
    private GameObject _tutoriaBtnClearObj = null;
    private GameObject _combatBtnSelectedObj = null;
    private GameObject _combatBtnClearObj = null;
    private GameObject _singleBtnSelectedObj = null;
    // Tutorial Info
    private GameObject _tutorialInfoObj = null;
    private UILabel _tutorialInfoTitleLabel = null;
    /// <summary>
    /// Two mission rows: row 0 shows the goal and row 1 the reward, and the deco and clear-sprite
    /// arrays use the same index as the labels.
    /// </summary>
    private UILabel[] _tutorialInfoMissionLabels = new UILabel[2];
    private GameObject[] _tutorialInfoMissionDecoObjs = new GameObject[2];
    private GameObject[] _tutorialInfoMissionClearSpriteObjs = new GameObject[2];

    /// <summary>
    /// Clear summary per scenario, filled once from the task list response with one key for each
    /// AcE_SCENARIO_CODE value; an empty dictionary means the list has not been fetched yet.
    /// </summary>
    private Dictionary<AcE_SCENARIO_CODE, BlackSurvival.Model.TaskSummary> _scenarioSummaryDic = new Dictionary<AcE_SCENARIO_CODE, BlackSurvival.Model.TaskSummary>();

    /// <summary>
    /// Task details per scenario, stored after the first status request so that returning to a mode
    /// reuses them without another request.
    /// </summary>
    private Dictionary<AcE_SCENARIO_CODE, BlackSurvival.Model.TaskInfo> _scenarioInfoDic = new Dictionary<AcE_SCENARIO_CODE, BlackSurvival.Model.TaskInfo>();
    /// <summary>
    /// The scenario on display; it is created in Start and its fields are overwritten on each
    /// selection rather than the object being replaced.
    /// </summary>
    public ScenarioData p_curScenarioData { get; private set; } = null;

    void Awake()
    {
        _modeTitleObj = AcGameObject.FindChild(gameObject, "SingleTitle");
        AcGameObject.FindComponent<UILabel>(gameObject, "Label_Title", ref _modeTitleLabel);

        GameObject btnObj = null;
        // EventClick returns the button object, and its child sprites and label are looked up
        // under it; the Single button has no clear sprite.
        btnObj = AcUIButton.EventClick(gameObject, "Btn_Tutorial", OnClick_Btn_TutorialMode, AcE_SOUND_FX_TYPE.UI_BTN);
        _tutorialBtnSelectedObj = AcGameObject.FindChild(btnObj, "Sprite_Selected");
        _tutoriaBtnClearObj = AcGameObject.FindChild(btnObj, "Sprite_Clear");
        AcSingleton<AcUIManager>.Instance.SetUILabel(btnObj, "Label", "LOBBY_START_SINGLE_NAME_01");
        btnObj = AcUIButton.EventClick(gameObject, "Btn_Combat", OnClick_Btn_CombatMode, AcE_SOUND_FX_TYPE.UI_BTN);
        _combatBtnSelectedObj = AcGameObject.FindChild(btnObj, "Sprite_Selected");
        _combatBtnClearObj = AcGameObject.FindChild(btnObj, "Sprite_Clear");
        AcSingleton<AcUIManager>.Instance.SetUILabel(btnObj, "Label", "LOBBY_START_SINGLE_NAME_02");
        btnObj = AcUIButton.EventClick(gameObject, "Btn_Single", OnClick_Btn_SingleMode, AcE_SOUND_FX_TYPE.UI_BTN);
        _singleBtnSelectedObj = AcGameObject.FindChild(btnObj, "Sprite_Selected");
        AcSingleton<AcUIManager>.Instance.SetUILabel(btnObj, "Label", "LOBBY_START_SINGLE_NAME_03");
        
        _tutorialInfoObj = AcGameObject.FindChild(gameObject, "TutorialInfo");
        AcGameObject.FindComponent<UILabel>(_tutorialInfoObj, "Label_Main", ref _tutorialInfoTitleLabel);
        for (int i = 0; i < _tutorialInfoMissionLabels.Length; i++)
        {
            // The format pads the number to two digits, so i = 0 finds Label_Mission_01 and i = 1
            // finds Label_Mission_02; the deco and clear sprites are children of each label.
            AcGameObject.FindComponent<UILabel>(_tutorialInfoObj, $"Label_Mission_{i + 1:00}", ref _tutorialInfoMissionLabels[i]);
            _tutorialInfoMissionDecoObjs[i] = AcGameObject.FindChild(_tutorialInfoMissionLabels[i].gameObject, "Sprite_Deco");
            _tutorialInfoMissionClearSpriteObjs[i] = AcGameObject.FindChild(_tutorialInfoMissionLabels[i].gameObject, "Sprite_Clear");
        }
    }

    private void Start()
    {
        // Created before any selection writes its scenarioInfo and TaskSummary fields.
        p_curScenarioData = new ScenarioData();
        Clear();
    }

    public override void _ChangePart()
    {
        // Sets scenario play mode and then runs the tutorial click handler, so entering this part
        // selects the tutorial scenario first.
        AcSingleton<AcPlayerInfo>.Instance.p_PlayMode = PlayMode.SCENARIO;
        OnClick_Btn_TutorialMode();
    }

    public override void _ClosePart()
    {
        Clear();
    }

    public override bool _OnBack()
    {
        // Does no back handling of its own and reports false to the caller.
        return false;
    }

    private void SetScenarioData(AcE_SCENARIO_CODE scenarioCode)
    {
        var scenarioInfo = GameDB.scenario.GetScenario((int)scenarioCode);

        // A code with no scenario record in GameDB is ignored and the panel keeps its previous
        // contents.
        if (scenarioInfo == null)
            return;

        // First call: request the whole task list, store an entry for every enum code, copy the
        // tutorial's cleared flag to AcTutorialManager, then re-enter this method, which now takes
        // the else branch.
        if (_scenarioSummaryDic.Count == 0)
        {
            ScenarioApi.RequestGetTaskList(res =>
            {
                foreach (var code in AcEnum.GetValues<AcE_SCENARIO_CODE>())
                {
                    var taskInfo = res.tasks.Find(x => x.taskNum == (int)code);
                    _scenarioSummaryDic.Add(code, taskInfo);
                }

                AcSingleton<AcTutorialManager>.Instance.ingameTutorialClear = _scenarioSummaryDic[AcE_SCENARIO_CODE.TutorialMode].cleared;
                SetScenarioData(scenarioCode);
            });
        }
        else
        {
            // The scenario record and summary are stored before the TaskInfo overload reads them
            // for the description, goal and cleared state.
            p_curScenarioData.scenarioInfo = scenarioInfo;
            p_curScenarioData.TaskSummary = _scenarioSummaryDic[scenarioCode];
            // With cached details the panel is filled at once; otherwise the status request fills
            // it in its callback and stores the result for later visits.
            if (_scenarioInfoDic.ContainsKey(scenarioCode))
            {
                SetScenarioData(_scenarioInfoDic[scenarioCode]);
            }
            else
            {
                ScenarioApi.RequestGetTaskStatus(scenarioCode, res =>
                {
                    _scenarioInfoDic.Add(scenarioCode, res.clearedTask);
                    SetScenarioData(res.clearedTask);
                });
            }
        }
    }
    
    /// <summary>
    /// Fills the info panel from the reward fields of taskInfo together with p_curScenarioData, so
    /// the code overload must have set p_curScenarioData before this runs.
    /// </summary>
    private void SetScenarioData(BlackSurvival.Model.TaskInfo taskInfo)
    {
        // The task number is converted back to the enum for the summary lookup, e.g. taskNum 20001
        // gives CombatMode.
        var ScenarioCode = taskInfo.taskNum.ConvertInt<AcE_SCENARIO_CODE>();
        // info
        _tutorialInfoTitleLabel.text = p_curScenarioData.scenarioInfo.desc;

        // reward
        var rewardText = new StringBuilder();
        
        // A cleared scenario shows the localized "none" text in place of rewards.
        if (_scenarioSummaryDic[ScenarioCode].cleared)
        {
            rewardText.Append(LocalizationDB.Dynamic("없음"));
        }
        else
        {
            // Only positive amounts are listed, each followed by a space: rankPoint 100, gold 0
            // and gem 5 give "100XP 5" plus the localized gem word and a trailing space.
            if (taskInfo.rankPoint > 0)
                rewardText.AppendFormat("{0}XP ", taskInfo.rankPoint);
            if (taskInfo.gold > 0)
                rewardText.AppendFormat("{0}{1} ", taskInfo.gold, LocalizationDB.Dynamic("금화"));
            if (taskInfo.gem > 0)
                rewardText.AppendFormat("{0}{1} ", taskInfo.gem, LocalizationDB.Dynamic("보석"));
        }

        // A cleared scenario wraps both lines in NGUI's [s]...[/s] strikethrough markup.
        if (_scenarioSummaryDic[ScenarioCode].cleared)
        {
            _tutorialInfoMissionLabels[0].text = $"[s]{LocalizationDB.Dynamic("달성조건타이틀")} {p_curScenarioData.scenarioInfo.goal}[/s]";
            _tutorialInfoMissionLabels[1].text = $"[s]{LocalizationDB.Dynamic("보상타이틀")} {rewardText.ToString()}[/s]";
        }
        else
        {
            _tutorialInfoMissionLabels[0].text = $"{LocalizationDB.Dynamic("달성조건타이틀")} {p_curScenarioData.scenarioInfo.goal}";
            _tutorialInfoMissionLabels[1].text = $"{LocalizationDB.Dynamic("보상타이틀")} {rewardText.ToString()}";
        }

        // The dictionary holds one entry per enum value, two, matching the two-element sprite
        // arrays; both rows show the deco when the scenario is not cleared and the clear sprite
        // when it is.
        for (int i = 0; i < _scenarioSummaryDic.Count; i++)
        {
            _tutorialInfoMissionDecoObjs[i].SetActive(!_scenarioSummaryDic[ScenarioCode].cleared);
            _tutorialInfoMissionClearSpriteObjs[i].SetActive(_scenarioSummaryDic[ScenarioCode].cleared);
        }
        // The clear marks on both scenario buttons are refreshed whichever scenario is selected.
        _tutoriaBtnClearObj.SetActive(_scenarioSummaryDic[AcE_SCENARIO_CODE.TutorialMode].cleared);
        _combatBtnClearObj.SetActive(_scenarioSummaryDic[AcE_SCENARIO_CODE.CombatMode].cleared);
    }

    /// <summary>
    /// Removes the selected highlight from all three mode buttons so the handler can highlight a
    /// single one.
    /// </summary>
    private void ClearButtonInfo()
    {
        _tutorialBtnSelectedObj.SetActive(false);
        _combatBtnSelectedObj.SetActive(false);
        _singleBtnSelectedObj.SetActive(false);
    }

    /// <summary>
    /// Restores the default look, with the title shown, both clear marks hidden and no button
    /// highlighted; runs from Start and when the part closes.
    /// </summary>
    private void Clear()
    {
        _modeTitleObj.SetActive(true);
        _tutoriaBtnClearObj.SetActive(false);
        _combatBtnClearObj.SetActive(false);
        ClearButtonInfo();
    }

    /// <summary>
    /// The UI changes run inside the callback given to the parent scene's CheckMode with scenario
    /// play mode; the scene data is refreshed before the tutorial scenario is loaded.
    /// </summary>
    private void OnClick_Btn_TutorialMode()
    {
        (p_scene as AcUIL_GameReady).CheckMode(PlayMode.SCENARIO, () =>
        {
            ClearButtonInfo();
            
            _modeTitleObj.SetActive(true);
            _modeTitleLabel.text = LocalizationDB.Dynamic("LOBBY_START_SINGLE_NAME_01");
            
            _tutorialBtnSelectedObj.SetActive(true);
            _tutorialInfoObj.SetActive(true);
            (p_scene as AcUIL_GameReady).UpdateData();

            SetScenarioData(AcE_SCENARIO_CODE.TutorialMode);
        });
    }

    /// <summary>
    /// Same sequence as the tutorial handler, but it highlights the combat button, shows the second
    /// title and loads CombatMode.
    /// </summary>
    private void OnClick_Btn_CombatMode()
    {
        (p_scene as AcUIL_GameReady).CheckMode(PlayMode.SCENARIO, () =>
        {
            ClearButtonInfo();

            _modeTitleObj.SetActive(true);
            _modeTitleLabel.text = LocalizationDB.Dynamic("LOBBY_START_SINGLE_NAME_02");

            _combatBtnSelectedObj.SetActive(true);
            _tutorialInfoObj.SetActive(true);

            (p_scene as AcUIL_GameReady).UpdateData();

            SetScenarioData(AcE_SCENARIO_CODE.CombatMode);
        });
    }

    /// <summary>
    /// Asks for AI play mode; unlike the scenario handlers it hides the mode title and the info
    /// panel and loads no scenario data.
    /// </summary>
    public void OnClick_Btn_SingleMode()
    {
        (p_scene as AcUIL_GameReady).CheckMode(PlayMode.AI, () =>
        {
            ClearButtonInfo();

            _modeTitleObj.SetActive(false);
            _singleBtnSelectedObj.SetActive(true);
            _tutorialInfoObj.SetActive(false);
            (p_scene as AcUIL_GameReady).UpdateData();
        });
    }

    /// <summary>
    /// Each value serves as the scenario id in GameDB lookups and as the taskNum matched in the
    /// server's task list.
    /// </summary>
    public enum AcE_SCENARIO_CODE
    {
        TutorialMode = 10101,
        CombatMode = 20001,
    }

    /// <summary>
    /// Pairs the GameDB scenario record with the server clear summary for the selected scenario.
    /// </summary>
    public class ScenarioData
    {
        public BlackSurvival.Model.ScenarioInfo scenarioInfo;
        public BlackSurvival.Model.TaskSummary TaskSummary;
    }
}
