/*
 * Shows the player's league icon, level mark, point label, range and gold bonus next to those of
 * the following league, plus a detail panel toggled by two buttons. SetInfo fills everything from
 * a point value; HideInfo shows placeholders while placement is still in progress. The detail
 * panel starts closed in OnEnable and in both fill methods, and viewDesc is always shown or hidden
 * opposite to it.
 */
using System;
using BlackSurvival.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UnityEngine;

public class LeagueViewMyInfo : MonoBehaviour
{
	public UISprite leagueGrade;
	public UISprite leagueInnerGrade;
	public UILabel rpLable;
	public UILabel leagueRange;
	public UILabel goldBonus;
	public UISprite nextLeagueGrade;
	public UISprite nextLeagueInnerGrade;
	public UILabel nextGoldBonus;
	public ArchTweenButton leagueDetailBtn;
	public ArchTweenButton leagueDetailCloseBtn;
	public Transform leagueDetailView;
	public UILabel viewDesc;

	void Awake()
	{
		leagueDetailBtn.onClick.Clear();
		leagueDetailBtn.onClick.Add(new EventDelegate(delegate ()
		{
			// Flips the panel and sets viewDesc to the panel's old state, so exactly one of the
			// two stays visible.
			var active = leagueDetailView.gameObject.activeSelf;
			leagueDetailView.gameObject.SetActive(!active);
			viewDesc.gameObject.SetActive(active);
		}));
		leagueDetailCloseBtn.onClick.Clear();
		leagueDetailCloseBtn.onClick.Add(new EventDelegate(delegate ()
		{
			leagueDetailView.gameObject.SetActive(false);
			viewDesc.gameObject.SetActive(true);
		}));
	}

	void OnEnable()
	{
		leagueDetailView.gameObject.SetActive(false);
	}

	public void SetInfo(Int32 rp)
	{
		// A NONE result is moved on to the next league so that later lookups and icons have a real
		// league.
		var league = (League) GameDB.league.GetLeagueByPoint(rp);
		if (league == League.NONE)
		{
			league = league.NextLeague(); //카니보어 배치 실패
		}

		LeagueData myLeagueData = GameDB.league.Find(league);

		var nextLeague = league.NextLeague();
		LeagueData nextLeagueData = GameDB.league.Find(nextLeague);

		leagueGrade.spriteName = league.GetIconName();
		leagueInnerGrade.spriteName = myLeagueData.GetLevelMarkSprite();

		// Above 2549 the label reads "RP" with the value converted by GetPointFromServer, passing
		// true for non-herbivore leagues; otherwise it shows the raw value as "XP", so 2549 gives
		// "XP : 2549".
		if (rp > 2549)
		{
			rpLable.text = String.Format("RP : {0}", GameDB.league.GetPointFromServer(!league.IsHerbivoreLeague(), rp)); ;
		}
		else
		{
			rpLable.text = String.Format("XP : {0}", rp);
		}

		leagueRange.text = myLeagueData.GetExpRange();
		goldBonus.text = String.Format("+{0}%", league.RewardGoldPercent());

		nextLeagueGrade.spriteName = nextLeague.GetIconName();
		nextLeagueInnerGrade.spriteName = nextLeagueData.GetLevelMarkSprite();
		nextGoldBonus.text = String.Format("+{0}%", nextLeague.RewardGoldPercent());

		leagueDetailView.gameObject.SetActive(false);
	}

	public void HideInfo()
	{
		League league = League.NONE;
		leagueGrade.spriteName = league.GetIconName();
		leagueInnerGrade.spriteName = string.Empty;
		// Remaining placement games are ten minus p_carnivorousTenPlay; three played shows seven.
		leagueRange.text = LocalizationDB.StringFormat("배치중 ({0}판 남음)", 10 - AcSingleton<AcPlayerInfo>.Instance.p_carnivorousTenPlay);
		goldBonus.text = String.Format("+ ?%");
		rpLable.text = LocalizationDB.Dynamic("배치중");
		nextLeagueGrade.spriteName = league.GetIconName();
		nextLeagueInnerGrade.spriteName = string.Empty;
		nextGoldBonus.text = String.Format("+ ?%");

		leagueDetailView.gameObject.SetActive(false);
	}
}
