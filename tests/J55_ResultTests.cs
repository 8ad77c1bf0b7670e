using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class J55_ResultTests
{
	private static Transform Node(Transform parent, string path, params System.Type[] components)
	{
		return TestScene_testb.Node(parent, path, components).transform;
	}

	private static IngameRewardEntry Entry(Transform widget, string name, int group, bool title = false, bool gage = false)
	{
		Transform t = Node(widget, name);
		IngameRewardEntry entry = t.gameObject.AddComponent<IngameRewardEntry>();
		entry.title = Node(t, "Title", typeof(UILabel)).GetComponent<UILabel>();
		entry.desc = Node(t, "Desc", typeof(UILabel)).GetComponent<UILabel>();
		entry.rewardIcon = Node(t, "Icon", typeof(UISprite)).GetComponent<UISprite>();
		entry.upIcon = Node(t, "Up", typeof(UISprite)).GetComponent<UISprite>();
		if (gage)
			entry.progressBar = Node(t, "Bar", typeof(UIProgressBar)).GetComponent<UIProgressBar>();
		entry.groupNumber = group;
		entry.isGroupTitle = title;
		return entry;
	}

	private static Ingame_Result Result()
	{
		GameObject go = TestScene_testb.Inactive("Ingame_Result", typeof(UIPanel));
		Transform t = go.transform;
		foreach (string button in new[] { "btn_chat", "btn_players", "btn_sns", "btn_end" })
			Node(t, "Panel/" + button);
		Node(t, "Panel/bg_top/labelTitle", typeof(UILabel));
		Node(t, "Panel/bg_top/bg_winTitleLine");
		Node(t, "Panel/bg_top/bg_title", typeof(UISprite));
		TestScene_testb.Skin(t, "SkinRenderer");

		Transform user = Node(t, "UserInfo", typeof(UIWidget));
		IngameUserInfo userInfo = user.gameObject.AddComponent<IngameUserInfo>();
		userInfo.effectLevelUp = Node(user, "LevelUp").gameObject;
		userInfo.effectLevelUpBar = Node(user, "LevelUpBar").gameObject;
		userInfo.nickName = Node(user, "Nick", typeof(UILabel)).GetComponent<UILabel>();
		userInfo.level = Node(user, "Level", typeof(UILabel)).GetComponent<UILabel>();
		userInfo.rightLevelIcon = Node(user, "Right", typeof(UISprite)).GetComponent<UISprite>();
		userInfo.leftLevelIcon = Node(user, "Left", typeof(UISprite)).GetComponent<UISprite>();
		userInfo.silderExp = Node(user, "Exp", typeof(UISlider)).GetComponent<UISlider>();
		userInfo.widget = user.GetComponent<UIWidget>();

		Transform left = Node(t, "Left");
		Node(left, "point");
		Node(left, "Table", typeof(UITable));
		Node(left, "Table/Sprite_Title", typeof(UISprite));
		IngmeRewardLeft rewardLeft = left.gameObject.AddComponent<IngmeRewardLeft>();
		rewardLeft.gameMode = Node(left, "Mode", typeof(UILabel)).GetComponent<UILabel>();
		rewardLeft.iconLeague = Node(left, "League", typeof(UISprite)).GetComponent<UISprite>();
		rewardLeft.iconLeagueLevel = Node(left, "LeagueLevel", typeof(UISprite)).GetComponent<UISprite>();
		rewardLeft.iconPoint = Node(left, "PointIcon", typeof(UISprite)).GetComponent<UISprite>();
		rewardLeft.nickName = Node(left, "Table/Nick", typeof(UILabel)).GetComponent<UILabel>();
		rewardLeft.table = Node(left, "Rewards", typeof(UITable)).GetComponent<UITable>();
		rewardLeft.rewards = new List<IngameRewardEntry> { Entry(left, "Point", 0), Entry(left, "Boost", 0), Entry(left, "Players", 1), Entry(left, "Kills", 1), Entry(left, "Monsters", 1), Entry(left, "Exp", 1, gage: true) };

		Transform right = Node(t, "Right");
		IngameRewardRight rewardRight = right.gameObject.AddComponent<IngameRewardRight>();
		rewardRight.rewardScrollView = Node(right, "Scroll", typeof(UITable)).GetComponent<UITable>();
		rewardRight.rewardGemGroup = Node(right, "Gem").gameObject;
		rewardRight.rewards = new List<IngameRewardEntry>();
		for (int group = 0; group < 3; group++)
		{
			rewardRight.rewards.Add(Entry(right, "Title_" + group, group, title: true));
			for (int i = 0; i < 5; i++)
				rewardRight.rewards.Add(Entry(right, "Entry_" + group + "_" + i, group));
		}

		Ingame_Result result = TestScene_testb.Active<Ingame_Result>(go, r =>
		{
			r.widgetUserInfo = userInfo;
			r.widgetLeft = rewardLeft;
			r.widgetRight = rewardRight;
		});
		go.SetActive(false);
		return result;
	}

	[Fact]
	public void ThirdPlaceResultCountsTheRewardsAndItsEndButtonGoesBackToTheLobby()
	{
		EngineLoop.Reset();
		SceneManager.buildSceneNames.Clear();
		foreach (AcE_GAMESCENE_TYPE type in System.Enum.GetValues(typeof(AcE_GAMESCENE_TYPE)))
			SceneManager.buildSceneNames.Add(type.ToString());
		AcSingleton<AcTutorialManager>.Instance.isTutorial = false;
		AcSingleton<AcPlayerInfo>.Instance.Initialize(null, new User { nickname = "Me", league = League.FOX2 });
		AcSingleton<AcPlayerInfo>.Instance.p_carnivorousTenPlay = 10;
		TestScene_testb.SoloMatch(TestScene_testb.ArmedFighter);
		TestScene_testb.MainCamera();
		Ingame_Socket socket = AcSingleton<AcNetworkManager>.Instance.CreateSocket("Ingame_Socket");
		GameObject loading = TestScene_testb.Inactive("IngameLoading", typeof(UIPanel));
		TestScene_testb.Active<IngameLoading>(loading, l =>
		{
			l.spinner = Node(loading.transform, "Spinner", typeof(UISprite), typeof(TweenAlpha)).gameObject;
			l.backShade = Node(loading.transform, "BackShade").gameObject;
		});
		TestScene_testb.Active<IngameUIManager>(TestScene_testb.Inactive("IngameUIManager"));
		TestScene_testb.Active<Ingame_Result_Players>(TestScene_testb.Inactive("Ingame_Result_Players", typeof(UIPanel))).gameObject.SetActive(false);
		GameObject share = TestScene_testb.Inactive("Share", typeof(UIPanel));
		foreach (string button in new[] { "Button_Close", "Button_Share", "Button_Capture" })
			Node(share.transform, button, typeof(UISprite), typeof(BoxCollider2D));
		TestScene_testb.Active<AcUIB_Share>(share);
		Ingame_Result result = Result();

		result.SetResult(new BattleResult
		{
			rank = 3, showRank = 3, playerCount = 10, playerKillCount = 2, monsterKillCount = 4, beforeLeague = League.FOX2, afterLeague = League.FOX2,
			gainedRankPoint = 12, gainedGold = 150, leagueBonusGold = 30, bearpoint = 20, beforeExp = 10, gainedExp = 20, maxExp = 100,
			beforeResearcherExp = 50, researcherExp = 150
		});
		result.open();
		result.Show();
		Transform panel = result.transform.Find("Panel");
		Assert.False(panel.Find("btn_end").gameObject.activeSelf);
		Assert.True(EngineLoop.RunUntil(() => panel.Find("btn_end").gameObject.activeSelf, 600));

		Assert.Equal(LocalizationDB.StringFormat("{0}위", 3), panel.Find("bg_top/labelTitle").GetComponent<UILabel>().text);
		Assert.False(panel.Find("bg_top/bg_winTitleLine").gameObject.activeSelf);
		Transform left = result.widgetLeft.transform;
		Assert.Equal("12", left.Find("Point/Desc").GetComponent<UILabel>().text);
		Assert.Equal("2", left.Find("Kills/Desc").GetComponent<UILabel>().text);
		Assert.Equal("30 (30.0%)", left.Find("Exp/Desc").GetComponent<UILabel>().text);
		Assert.Equal("150", result.widgetRight.transform.Find("Title_0/Desc").GetComponent<UILabel>().text);
		Assert.Equal("120", result.widgetRight.transform.Find("Entry_0_0/Desc").GetComponent<UILabel>().text);
		Assert.Equal("1", result.widgetUserInfo.level.text);
		Assert.True(result.widgetUserInfo.effectLevelUp.activeSelf);
		Assert.True(panel.Find("btn_players").gameObject.activeSelf);

		result.OnClickLeft();
		EngineLoop.RunFor(0.6f);
		Assert.Equal(AcE_GAMESCENE_TYPE.LobbyScene, AcSingleton<AcGameManager>.Instance.p_currnetGameScene);
		EngineLoop.RunFor(1f);
		Assert.True(socket == null);
		Assert.Null(Ingame.inst);
	}
}
