using BlackSurvival.Model;
using UnityEngine;
using Xunit;

public class J57_TeamAlertTests
{
	private static TeamAlertEntry Entry(Transform panel, string name)
	{
		GameObject go = TestScene_testb.Node(panel, name, typeof(FadeControl), typeof(UIWidget));
		TeamAlertEntry entry = go.AddComponent<TeamAlertEntry>();
		entry.desc = TestScene_testb.Node(go.transform, "Label_Desc", typeof(UILabel)).GetComponent<UILabel>();
		entry.descBg = TestScene_testb.Node(go.transform, "Sprite_DescBg");
		entry.arrow = TestScene_testb.Node(go.transform, "Sprite_Arrow");
		entry.assist = TestScene_testb.Node(go.transform, "Assist", typeof(Animator)).GetComponent<Animator>();
		entry.kill = TestScene_testb.Node(go.transform, "Kill", typeof(Animator)).GetComponent<Animator>();
		return entry;
	}

	private static TeamPlayerLog Log(TeamAlertType type, string nickName)
	{
		return new TeamPlayerLog { alertType = type, nickName = nickName, desc = type.GetDesc(0, string.Empty) };
	}

	[Fact]
	public void RepeatedPingIsDroppedAndANewPingReplacesTheOneInFlight()
	{
		EngineLoop.Reset();
		GameObject go = TestScene_testb.Inactive("MyTeamAlert");
		TeamAlertEntry first = Entry(go.transform, "Alert_01");
		TeamAlertEntry second = Entry(go.transform, "Alert_02");
		PanelTeamAlert panel = TestScene_testb.Active<PanelTeamAlert>(go, p => p.alertEntries = new[] { first, second });
		Assert.False(first.gameObject.activeSelf);

		panel.ShowLog(Log(TeamAlertType.Help, "Hyejin"));
		panel.ShowLog(Log(TeamAlertType.Help, "Hyejin"));
		EngineLoop.RunFor(0.3f);
		Assert.True(first.gameObject.activeSelf);
		Assert.Equal("도와줘", first.desc.text);
		Assert.True(first.arrow.activeSelf);
		Assert.False(second.gameObject.activeSelf);

		panel.ShowLog(Log(TeamAlertType.Enemy, "Nadja"));
		EngineLoop.RunFor(0.3f);
		Assert.Equal("여기 적이 있어!", first.desc.text);
		Assert.False(second.gameObject.activeSelf);

		EngineLoop.RunFor(4f);
		Assert.True(first.IsDone());
	}
}
