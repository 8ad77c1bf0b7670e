using System;
using BlackSurvival.Model;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;
using static TestScene_testc;

public class J29_VoteTests
{
	[Fact]
	public void LobbyVoteIconShowsWhileVotesAreLeftInAnOpenPhase()
	{
		EngineLoop.Reset();
		GameObject icon = new GameObject("VoteAlert");
		GameObject newIcon = Path(icon, "Sprite_New");
		icon.AddComponent<LobbyVoteAlertIcon>().voteIcon = newIcon;
		long end = (DateTimeOffset.UtcNow.AddDays(1).ToUnixTimeMilliseconds()) * 1000;
		AcPlayerInfo player = AcSingleton<AcPlayerInfo>.Instance;

		VotePhase open = JsonConvert.DeserializeObject<VotePhase>("{ 'pha': 100, 'vcn': 2, 'edtm': " + end + " }");
		player.UpdateVoteIcon(open != null && open.IsPossibleVote());
		Assert.True(newIcon.activeSelf);

		VotePhase used = JsonConvert.DeserializeObject<VotePhase>("{ 'pha': 100, 'vcn': 0, 'edtm': " + end + " }");
		player.UpdateVoteIcon(used != null && used.IsPossibleVote());
		Assert.False(newIcon.activeSelf);

		icon.SetActive(false);
		player.UpdateVoteIcon(true);
		Assert.False(newIcon.activeSelf);
	}

	[Fact]
	public void AwardRaceStopsALoserAtItsTotalAndGreysItWhileTheWinnerCountsOn()
	{
		EngineLoop.Reset();
		GameObject camera = new GameObject("Main Camera", typeof(Camera));
		camera.tag = "MainCamera";
		GameObject panel = Path(camera, "Award");
		Award_Master master = panel.AddComponent<Award_Master>();
		master.firstAwardObjName = "Champ_0";
		master.champ_vote = new[] { 300, 120, 80 };
		master.kingvote = master.GetVoteResult(0).ToArray();
		master.duration = 0.1f;
		master.voteLabels = new[] { Path<UILabel>(panel, "Vote_0"), Path<UILabel>(panel, "Vote_1"), Path<UILabel>(panel, "Vote_2") };
		Award_Character winner = Path<UITexture>(panel, "Champ_0").gameObject.AddComponent<Award_Character>();
		Award_Character loser = Path<UITexture>(panel, "Champ_1").gameObject.AddComponent<Award_Character>();
		winner.SetData(0);
		loser.SetData(1);

		winner.startvote();
		loser.startvote();
		Color32 grey = new Color32(0x3d, 0x3d, 0x3d, 0xff);
		Assert.True(EngineLoop.RunUntil(() => ((Color32)loser.GetComponent<UITexture>().color).Equals(grey), 600));
		Assert.Equal("120", master.voteLabels[1].text);
		Assert.Equal(120, master.champ_vote[1]);
		int shown = int.Parse(master.voteLabels[0].text);
		Assert.InRange(shown, 120, 299);

		Assert.True(EngineLoop.RunUntil(() => master.voteLabels[0].text == "300", 600));
		Assert.Equal(Color.white, winner.GetComponent<UITexture>().color);
	}
}
