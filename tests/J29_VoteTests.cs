/*
 * Runs the lobby with two vote phases set on the account as a JObject, whose bdtm and edtm stamps
 * Micros builds around the current time. A phase that began a day ago and ends a day ahead must
 * raise the vote alert on the shop button. A phase that ended an hour ago must open the awards
 * with their final counts, and no alert.
 */
using System;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class J29_VoteTests
{
	/// <summary>
	/// Converts a local time to microseconds since the Unix epoch. DateTimeOffset applies the local
	/// offset, and the milliseconds are multiplied by 1000: one second past the epoch gives 1,000
	/// ms, then 1,000,000.
	/// </summary>
	static long Micros(DateTime time)
	{
		return new DateTimeOffset(time).ToUnixTimeMilliseconds() * 1000;
	}

	[Fact]
	public void ARunningVoteWithVotesLeftShowsTheLobbysVoteAlert()
	{
		using (new Play("Survivor", account => account.votePhase = new JObject
		{
			["snm"] = 2, ["pha"] = 100, ["vcn"] = 3, ["bdtm"] = Micros(DateTime.Now.AddDays(-1)), ["edtm"] = Micros(DateTime.Now.AddDays(1))
		}))
		{
			Play.Until(() => Play.Shown("UIL_Lobby/BTN_Shop/Sprite_Vote") != null);
		}
	}

	[Fact]
	public void AnEndedVoteOpensTheAwardsWhereTheServersDailyTalliesRunUpAndTheLosersStopGreyedAtTheirTotalsTillTheAwardsAreClosed()
	{
		using (new Play("Survivor", account => account.votePhase = new JObject
		{
			["snm"] = 1, ["pha"] = 200, ["vcn"] = 0, ["bdtm"] = Micros(DateTime.Now.AddDays(-10)), ["edtm"] = Micros(DateTime.Now.AddHours(-1))
		}))
		{
			// The counts run up, so the test polls for the final value of 120 rather than reading
			// it once. Visibility is checked first because Play.Text has no label to read until
			// the awards exist.
			Play.Until(() => Play.Shown("UIL_Award/Vote_1") != null && Play.Text("UIL_Award/Vote_1") == "120", 30 * Play.Second);
			Assert.Equal(new Color32(0x3d, 0x3d, 0x3d, 0xff), (Color32)Play.Shown<UITexture>("UIL_Award/Champ_1").color);
			Play.Until(() => Play.Text("UIL_Award/Vote_0") == "300", 30 * Play.Second);
			Assert.Equal(Color.white, Play.Shown<UITexture>("UIL_Award/Champ_0").color);
			// Vote_2 is read without waiting, so it must already read 80 by the time Vote_0 has
			// reached 300.
			Assert.Equal("80", Play.Text("UIL_Award/Vote_2"));
			Assert.Null(Play.Shown("UIL_Lobby/BTN_Shop/Sprite_Vote"));

			Play.Press("UIL_Award/Btn_Close");
			Play.Until(() => Play.Shown("UIL_Award") == null);
		}
	}
}
