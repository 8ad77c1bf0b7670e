/*
 * Lists the unexpired gem event quests and keeps them current while open. Opening subscribes to
 * the quest manager's update and reward events, and closing unsubscribes. Each update fetches the
 * list again, and each reward refreshes the goods on the nav bar.
 */
using BlackSurvival.Model;

/// <summary>
/// 이벤트 팝업 (내비바의 이벤트 버튼): 진행 중인 젬 이벤트 퀘스트를 보여주고, 달성한 이벤트의 보상을 받는다.
/// </summary>
public class AcUIL_EventPopup : AcUIPopup
{
    private AcUIScrollView _scrollView;

    protected override void _Awake()
    {
        AcGameObject.FindComponent(gameObject, "ScrollView", ref _scrollView);
        _scrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_Quest_Item"));
    }

    protected override void _SetData(object data)
    {
        // Every subscription here is matched by a removal in _Close, so handlers don't pile up
        // over repeated openings.
        AcSingleton<AcLobbyQuestManager>.Instance.OnUpdateGemEvent += RequestGemEvent;
        AcSingleton<AcLobbyQuestManager>.Instance.OnGetRewards += OnGetRewards;
        RequestGemEvent();
    }

    private void RequestGemEvent()
    {
        RequestDelegate.request<QuestApi.GemEventListResult>(QuestApi.GemEventList(), (err, res) =>
        {
            if (err != null)
            {
                // On error the list keeps what it showed before.
                AcLogger.LogError(err.message);
                return;
            }
            // Expired entries are dropped before display.
            _scrollView.SetData(res.progressList.FindAll(x => !x.isExpired()), true);
        });
    }

    protected override void _Close()
    {
        AcSingleton<AcLobbyQuestManager>.Instance.OnUpdateGemEvent -= RequestGemEvent;
        AcSingleton<AcLobbyQuestManager>.Instance.OnGetRewards -= OnGetRewards;
    }

    // 받은 보상(재화)을 재화 바에 반영한다.
    private void OnGetRewards(bool expiredReward, Goods rewards)
    {
        AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.GoodsListRefresh();
    }
}
