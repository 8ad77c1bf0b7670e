using System;
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;
using Xunit;
using static TestScene_testc;

public class J34_BroadcastTests
{
	static BroadcastLiveItem Item(GameObject parent, string name)
	{
		GameObject go = Path(parent, name);
		BroadcastLiveItem item = go.AddComponent<BroadcastLiveItem>();
		item.titleLabel = Path<UILabel>(go, "Label_Title");
		item.leagueSprite = Path<UISprite>(go, "Sprite_League");
		item.leagueCountSprite = Path<UISprite>(go, "Sprite_League/Sprite_Count");
		item.streamerLabel = Path<UILabel>(go, "Label_Streamer");
		item.languageLabel = Path<UILabel>(go, "Label_Language");
		item.platformLabel = Path<UILabel>(go, "Label_Platform");
		item.itemTimeObj = Path(go, "Time");
		item.itemTime = Path<UILabel>(go, "Time/Label_Time");
		item.tagTable = Path<UITable>(go, "Table_Tag");
		item.tagList = new List<GameObject> { Path(go, "Table_Tag/CHAT"), Path(go, "Table_Tag/RANK"), Path(go, "Table_Tag/FUN") };
		item.watchingLabel = Path<UILabel>(go, "Btn_Watching/Label");
		item.dragScrollView = go.AddComponent<UIDragScrollView>();
		return item;
	}

	[Fact]
	public void LiveRoomsShowTheirStreamerLeagueTimeAndConceptTagsAndBannersTheirLink()
	{
		EngineLoop.Reset();
		AcUIG_MessageBox box = Lobby();
		GameData();
		GameObject list = new GameObject("BroadcastLive");
		Path<UIScrollView>(list, "ScrollView");
		GameObject grid = Path(list, "ScrollView/Grid");

		BroadcastLiveItem live = Item(grid, "Live");
		live.SetInfo(new BroadcastRoom("Fox", "ko", "TWITCH", "Night run", "https://live.example/fox", DateTime.Now.AddMinutes(-85).AddSeconds(-10),
			DateTime.Now.AddHours(2), false, 20001, 1250, "RANK,FUN"));
		Assert.Equal("Night run", live.titleLabel.text);
		Assert.Equal("1h25m", live.itemTime.text);
		Assert.Equal("LeagueIcon_FOX1", live.leagueSprite.spriteName);
		Assert.Equal("League_Level_1", live.leagueCountSprite.spriteName);
		Assert.Equal("한국어", live.languageLabel.text);
		Assert.Equal(new[] { false, true, true }, live.tagList.ConvertAll(t => t.activeSelf).ToArray());
		Assert.Same(list.transform.Find("ScrollView").GetComponent<UIScrollView>(), live.dragScrollView.scrollView);

		BroadcastLiveItem banner = Item(grid, "Banner");
		banner.SetInfo(new BroadcastRoom("BS", "en", "TWITCH", "Official", "https://live.example/bs", DateTime.Now, DateTime.Now.AddHours(1), true, 0, 0, "CHAT,NOISE,FUN"));
		Assert.False(banner.itemTimeObj.activeSelf);
		Assert.Equal("twich_logo", banner.leagueSprite.spriteName);
		Assert.False(banner.leagueCountSprite.gameObject.activeSelf);
		Assert.Equal(LocalizationDB.Dynamic("BSBC_BSLive_Banner_Link"), banner.watchingLabel.text);
		Assert.Equal(new[] { true, false, false }, banner.tagList.ConvertAll(t => t.activeSelf).ToArray());

		live.OnClickWatchingButton();
		Assert.Equal(LocalizationDB.StringFormat("BSBC_BSLive_Popup_Link", "Fox"), Label(box, "Label_Message"));
		Assert.True(box.transform.Find("Button_Cancel").gameObject.activeSelf);
	}
}
