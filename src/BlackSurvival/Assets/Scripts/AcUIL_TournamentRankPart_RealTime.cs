/*
 * Loads the live tournament ranking when this part opens. While the tournament manager reports
 * that rank data is still being collected, it sends no request and hands the rank scene a null
 * result. Otherwise it requests the ranking and passes it with the league from
 * GetParticipatedLeague, only logging on error.
 */
using UnityEngine;

public class AcUIL_TournamentRankPart_RealTime : AcUIPart
{
	public override void _ChangePart()
	{
		if (AcSingleton<AcTournamentManager>.Instance.IsCollectingRankData())
		{
			((AcUIL_TournamentRank)this.p_scene).SetData((TournamentApi.TournamentRankResult)null);
		}
		else
		{
			AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);
			RequestDelegate.request(TournamentApi.getTournamentRank(), delegate(RequestDelegateError err, TournamentApi.TournamentRankResult res)
			{
				AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
				if (err != null)
				{
					AcLogger.LogError(err.message);
					return;
				}
				((AcUIL_TournamentRank)this.p_scene).SetData(res, res.GetParticipatedLeague());
			});
		}
	}

	public override void _ClosePart()
	{
	}

	public override bool _OnBack()
	{
		return false;
	}
}
