/*
 * When this part opens, fetches the accumulated tournament ranking and hides the loading indicator
 * on either outcome. On error it only logs; otherwise it passes the result and its entry's league
 * border to the owning rank scene.
 */
using UnityEngine;

public class AcUIL_TournamentRankPart_Accumulate : AcUIPart
{
	public override void _ChangePart()
	{
		AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);
		RequestDelegate.request(TournamentApi.getTournamentAccrueRank(), delegate(RequestDelegateError err, TournamentApi.TournamentRankResult res)
		{
			AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
			if (err != null)
			{
				AcLogger.LogError(err.message);
				return;
			}
			((AcUIL_TournamentRank)this.p_scene).SetData(res, res.rankEntry.leagueBorder);
		});
	}

	public override void _ClosePart()
	{
	}

	public override bool _OnBack()
	{
		return false;
	}
}
