/*
 * Splits the quest manager's quest list into the daily, weekly, growth and pass parts. Opening the
 * screen always requests quests. While enabled, the screen also refills on the manager's update
 * event and refreshes goods after rewards. SetData groups the list by renewal type, gives growth
 * whatever matches no other group, and hands the pass part a copy of the active pass progress.
 * UpdateData, called after a part refreshes, feeds the daily or weekly scroll view and sets each
 * tab's red dot from the manager's clear flags.
 */
using System.Collections.Generic;
using BlackSurvival.Model;

/// <summary>
/// 퀘스트 화면. 받아온 퀘스트를 일일, 주간, 성장, 아글라이아 패스 파트에 나눠 준다.
/// </summary>
public class AcUIL_Quest : AcUIScene
{
    private UnityEngine.GameObject _titleObj;
    private AcUIScrollView _dailyScrollView;
    private AcUIScrollView _weeklyScrollView;

    public AcUIL_QuestPart_Daily p_partDaily { get; private set; }
    public AcUIL_QuestPart_Weekly p_partWeekly { get; private set; }
    public AcUIL_QuestPart_Growth p_partGrowth { get; private set; }
    public AcUIL_QuestPart_Aglaia p_partAglaia { get; private set; }

    public override void _Awake()
    {
        p_partDaily = FindPart<AcUIL_QuestPart_Daily>(AcE_UI_PART.L_Quest_Daily, "Part_Daily");
        p_partWeekly = FindPart<AcUIL_QuestPart_Weekly>(AcE_UI_PART.L_Quest_Weekly, "Part_Weekly");
        p_partGrowth = FindPart<AcUIL_QuestPart_Growth>(AcE_UI_PART.L_Quest_Growth, "Part_Growth");
        p_partAglaia = FindPart<AcUIL_QuestPart_Aglaia>(AcE_UI_PART.L_Quest_Aglaia, "Part_Aglaia");
        _titleObj = AcGameObject.FindChild(gameObject, "Title");
        // The scroll views sit under their parts, so the parts must be found first.
        _dailyScrollView = AcGameObject.FindComponent<AcUIScrollView>(p_partDaily.gameObject, "ScrollView");
        _dailyScrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_Quest_Item"));
        _weeklyScrollView = AcGameObject.FindComponent<AcUIScrollView>(p_partWeekly.gameObject, "ScrollView");
        _weeklyScrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_Quest_Item"));

        AcUIButton.EventClick(gameObject, "Btn_TabDaily", () => ChangePart(AcE_UI_PART.L_Quest_Daily), AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(gameObject, "Btn_TabWeekly", () => ChangePart(AcE_UI_PART.L_Quest_Weekly), AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(gameObject, "Btn_TabGrowth", () => ChangePart(AcE_UI_PART.L_Quest_Growth), AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(gameObject, "Btn_TabAglaia", () => ChangePart(AcE_UI_PART.L_Quest_Aglaia), AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(gameObject, "Btn_AllClear", OnClick_Btn_AllClear, AcE_SOUND_FX_TYPE.UI_BTN);
    }

    // 모두 받기: 보고 있는 파트의 완료한 퀘스트 보상을 한 번에 받는다.
    private void OnClick_Btn_AllClear()
    {
        // Weekly maps to WEEKLY, growth to TUTORIAL and pass to AGLAIA_PASS; any other part, daily
        // included, maps to DAILY.
        QuestRenewalType renewalType = curPart == AcE_UI_PART.L_Quest_Weekly ? QuestRenewalType.WEEKLY
            : curPart == AcE_UI_PART.L_Quest_Growth ? QuestRenewalType.TUTORIAL
            : curPart == AcE_UI_PART.L_Quest_Aglaia ? QuestRenewalType.AGLAIA_PASS : QuestRenewalType.DAILY;
        AcSingleton<AcLobbyQuestManager>.Instance.AllClear(renewalType);
    }

    // 화면을 열 때마다 서버의 퀘스트를 받아온다 (패스를 연 뒤라면 패스 퀘스트도).
    public override void _ChangeScene(AcE_UI_PART partType)
    {
        RequestData(true);
    }

    // 보상을 받거나 퀘스트가 갱신되면 다시 채운다.
    private void OnEnable()
    {
        // Subscribing in OnEnable and removing in OnDisable means a hidden screen gets no events,
        // and a re-enabled one doesn't subscribe twice.
        AcSingleton<AcLobbyQuestManager>.Instance.OnUpdateQuest += SetData;
        AcSingleton<AcLobbyQuestManager>.Instance.OnGetRewards += OnGetRewards;
    }

    private void OnDisable()
    {
        AcSingleton<AcLobbyQuestManager>.Instance.OnUpdateQuest -= SetData;
        AcSingleton<AcLobbyQuestManager>.Instance.OnGetRewards -= OnGetRewards;
    }

    private void OnGetRewards(bool expiredReward, Goods rewards)
    {
        // Only expired rewards show the notice, but the goods bar refreshes for every reward.
        if (expiredReward)
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("미수령 보상을 획득했습니다.", AcE_MESSAGE_BOX_TYPE.OK, null);
        AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.GoodsListRefresh();
    }

    private void ChangePart(AcE_UI_PART part)
    {
        // After the scene change, SetData refills all parts from the cached quests without a new
        // request.
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Quest, part);
        SetData();
    }

    /// <summary>
    /// 퀘스트를 받아와(isForce 이거나 갱신이 필요할 때) 파트에 채운다.
    /// </summary>
    public void RequestData(bool isForce)
    {
        // Without isForce, cached quests are reused unless the manager reports that a refresh is
        // needed.
        if (!isForce && !AcSingleton<AcLobbyQuestManager>.Instance.isRefershRequired())
        {
            SetData();
            return;
        }

        AcSingleton<AcLobbyQuestManager>.Instance.RequestQuest(success =>
        {
            // On failure the parts keep their previous data.
            if (success)
                SetData();
        });
    }

    private void SetData()
    {
        List<QuestProgress> quests = AcSingleton<AcLobbyQuestManager>.Instance.questProgresses;
        // A null list leaves every part unchanged.
        if (quests == null)
            return;

        // DAILY_EVENT quests share the daily tab with DAILY.
        List<QuestProgress> daily = quests.FindAll(x => x.renewalType == QuestRenewalType.DAILY || x.renewalType == QuestRenewalType.DAILY_EVENT);
        List<QuestProgress> weekly = quests.FindAll(x => x.renewalType == QuestRenewalType.WEEKLY);
        List<QuestProgress> aglaia = quests.FindAll(x => x.renewalType == QuestRenewalType.AGLAIA_PASS);
        AglaiaPassProgress activePass = AcSingleton<AcAglaiaPassManager>.Instance.p_activeAglaiaPass;
        // With no active pass the flag is false, and the part still gets an empty progress object
        // rather than null.
        p_partAglaia.p_isActiveApass = activePass != null;
        // 퀘스트 화면이 보여주는 진행: 보상을 받으면 매니저의 진행과 따로 포인트를 더한다.
        p_partAglaia.p_aPassProgress = activePass == null ? new AglaiaPassProgress() : new AglaiaPassProgress
        {
            episode = activePass.episode, point = activePass.point, paid = activePass.paid, status = activePass.status, expireDtm = activePass.expireDtm
        };
        p_partDaily.SetData(daily);
        p_partWeekly.SetData(weekly);
        p_partAglaia.SetData(aglaia);
        // Growth takes every quest that is in no other group, such as TUTORIAL and any type not
        // listed above.
        p_partGrowth.SetData(quests.FindAll(x => !daily.Contains(x) && !weekly.Contains(x) && !aglaia.Contains(x)));
    }

    /// <summary>
    /// 파트가 갱신되면 탭의 보상 알림을 다시 표시한다.
    /// </summary>
    public void UpdateData()
    {
        // Only daily and weekly have scroll views here; the growth and pass tabs refresh only
        // their red dots.
        if (curPart == AcE_UI_PART.L_Quest_Daily)
            _dailyScrollView.SetData(p_partDaily.p_questProgressList);
        else if (curPart == AcE_UI_PART.L_Quest_Weekly)
            _weeklyScrollView.SetData(p_partWeekly.p_questProgressList);

        AcLobbyQuestManager quest = AcSingleton<AcLobbyQuestManager>.Instance;
        // Each tab's red dot follows the manager's clear flag for that type, whichever tab is
        // open.
        AcSingleton<AcUIManager>.Instance.SetGameObjectActive(AcGameObject.FindChild(gameObject, "Btn_TabDaily"), "RedDot", quest.p_DailyQuestClear);
        AcSingleton<AcUIManager>.Instance.SetGameObjectActive(AcGameObject.FindChild(gameObject, "Btn_TabWeekly"), "RedDot", quest.p_WeeklyQuestClear);
        AcSingleton<AcUIManager>.Instance.SetGameObjectActive(AcGameObject.FindChild(gameObject, "Btn_TabGrowth"), "RedDot", quest.p_TutorialQuestClear);
        AcSingleton<AcUIManager>.Instance.SetGameObjectActive(AcGameObject.FindChild(gameObject, "Btn_TabAglaia"), "RedDot", quest.p_APassQuestClear);
    }

    public void ActiveTitleObj(bool isActive)
    {
        _titleObj.SetActive(isActive);
    }

    /// <summary>
    /// 보상을 받지 않은 완료 퀘스트 수.
    /// </summary>
    public int GetQuestClearCount(AcE_UI_PART part, List<QuestProgress> progresses)
    {
        // A quest counts only when it is cleared and not yet rewarded; for example, 3 cleared with
        // 1 rewarded gives 2.
        return progresses.FindAll(x => x.cleared && !x.rewarded).Count;
    }

    public int SortQuestProgressCompare(QuestProgress x, QuestProgress y)
    {
        int compare = x.GetCompareFactor().CompareTo(y.GetCompareFactor());
        // Sorts by compare factor in ascending order, and equal factors fall back to ascending
        // questId.
        return compare != 0 ? compare : x.questId.CompareTo(y.questId);
    }
}
