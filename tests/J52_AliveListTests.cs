using System;
using UnityEngine;
using Xunit;
using Node = TestScene_testb;

public class J52_AliveListTests
{
	private static void Item(Transform grid, int index)
	{
		Transform item = Node.Node(grid, string.Format("UserListInfo_{0:00}", index)).transform;
		Node.Node(item, "ParentView1");
		Node.Node(item, "Spr_CharProfile", typeof(UITexture));
		Node.Node(item, "Spr_CharProfileBG", typeof(UISprite));
		foreach (string label in new[] { "Label_KillCount", "Label_DeathCount", "Label_Level", "Label_AssistCount", "Label_Time" })
			Node.Node(item, label, typeof(UILabel));
		Node.Node(item, "Table", typeof(UITable));
		Node.Node(item, "Table/Label_Name", typeof(UILabel));
		Node.Node(item, "Table/Sprite_Title", typeof(UISprite));
		Node.Node(item, "PotentialIcon/Frame", typeof(UISprite));
		Node.Node(item, "PotentialIcon", typeof(UISprite));
		Node.Node(item, "Icon_Mastery", typeof(UISprite));
		Node.Node(item, "MyTeamMark", typeof(UISprite));
		Node.Node(item, "Mute_Icon", typeof(UISprite));
		Node.Node(item, "Mute_Icon/Mute_Button", typeof(UISprite), typeof(ArchTweenButton));
		Node.Node(item, "tagSlayer");
		for (int i = 1; i <= 6; i++)
		{
			Transform slot = Node.Node(item, string.Format("ParentView1/Items/Item_{0:00}", i), typeof(ArchTooltip)).transform;
			Node.Node(slot, "Tx_Icon", typeof(UITexture));
			slot.gameObject.AddComponent<ResultDetailItem>();
		}
		MasteryUI mastery = Node.Node(item, "Icon_Mastery_Grade").AddComponent<MasteryUI>();
		mastery.mainRank = Node.Node(mastery.transform, "Main", typeof(UISprite), typeof(Animator)).GetComponent<UISprite>();
		mastery.subRank = Node.Node(mastery.transform, "Sub", typeof(UISprite), typeof(Animator)).GetComponent<UISprite>();
		item.gameObject.AddComponent<AliveListItem>();
	}

	private static string Enemy(string nick, bool dead, double secondsAgo)
	{
		return "{\"userNickname\":\"" + nick + "\",\"level\":3,\"Dead\":" + (dead ? "true" : "false") + ",\"lastEncounteredFieldType\":1," +
			"\"lastEncounteredAt\":\"" + DateTime.Now.AddSeconds(-secondsAgo).ToString("o") + "\",\"equipments\":{}}";
	}

	[Fact]
	public void SurvivorsListByLastMeetingWithTheDeadLastAndCountsTheLiving()
	{
		EngineLoop.Reset();
		Node.SoloMatch("", ",\"allInformations\":[" + Enemy("Rio", false, 300) + "," + Enemy("Nadja", true, 10) + "," + Enemy("Hyejin", false, 20) + "]");
		GameObject go = Node.Inactive("Ingame_AliveList", typeof(UIPanel));
		Node.Node(go.transform, "ListScroll", typeof(UIPanel), typeof(UIScrollView));
		Node.Node(go.transform, "Btn_Reconnoiter", typeof(UISprite), typeof(ArchTweenButton));
		Node.Node(go.transform, "Btn_Reconnoiter/Label", typeof(UILabel));
		Transform grid = Node.Node(go.transform, "ListScroll/Grid", typeof(UIGrid)).transform;
		for (int i = 1; i <= 10; i++)
			Item(grid, i);
		Node.Node(go.transform, "bg_top/team/myTeamScore", typeof(UILabel));
		Node.Node(go.transform, "bg_top/team/otherTeamScore", typeof(UILabel));
		UILabel alive = Node.Node(go.transform, "bg_top/classic/aliveCount", typeof(UILabel)).GetComponent<UILabel>();
		Ingame_AliveList list = Node.Active<Ingame_AliveList>(go);
		go.SetActive(false);

		list.openPopup();
		EngineLoop.Run(20);

		Func<int, string> name = i => grid.Find(string.Format("UserListInfo_{0:00}/Table/Label_Name", i)).GetComponent<UILabel>().text;
		Func<int, string> met = i => grid.Find(string.Format("UserListInfo_{0:00}/Label_Time", i)).GetComponent<UILabel>().text;
		Assert.Equal("2명 생존", alive.text);
		Assert.Equal(new[] { "Hyejin", "Rio", "Nadja" }, new[] { name(1), name(2), name(3) });
		Assert.StartsWith("조금전", met(1));
		Assert.StartsWith("5분전", met(2));
		Assert.Equal(string.Empty, met(3));
		Assert.False(grid.Find("UserListInfo_04").gameObject.activeSelf);
	}
}
