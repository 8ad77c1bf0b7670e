/*
 * A panel showing the player's recent battles, headed by a LeagueViewMyInfo summary. Init shows
 * the loading indicator, refreshes the summary and requests the user's histories. The response
 * hides the indicator, and on error it only logs, keeping the previous list. Otherwise the list
 * goes to RecordListManager, and touchDesc appears only when at least one battle exists.
 */
using System.Collections.Generic;
using BlackSurvival.Model;

public class LeagueViewRecentRecord : UnityEngine.MonoBehaviour
{
	private List<BattleHistory> battleHistoryList;

	public LeagueViewMyInfo myInfo;
	public RecordListManager recordManager;
	public UnityEngine.GameObject touchDesc;

	public void Awake()
	{
		InitMyInfo();
	}

	public void Init()
	{
		AcSingleton<AcUIManager>.Instance.p_loading.Show(true);
		InitMyInfo();

		RequestDelegate.request<UserApi.HistoriesResult>(
			UserApi.histories(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum),
			(RequestDelegateError err, UserApi.HistoriesResult res) =>
		{
			AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
			if (err != null)
			{
				AcLogger.LogError(err.message);
				return;
			}

			battleHistoryList = res.battleHistories;
			recordManager.Init(battleHistoryList);

			touchDesc.SetActive(battleHistoryList != null && battleHistoryList.Count > 0);
		});
	}

	private void InitMyInfo()
	{
		// During league assignment the summary shows placeholders instead of the league point.
		if (AcSingleton<AcPlayerInfo>.Instance.IsAssigningLeague)
		{
			myInfo.HideInfo();
			return;
		}
		myInfo.SetInfo(AcSingleton<AcPlayerInfo>.Instance.p_user.leaguePoint);
	}
}
