using UnityEngine;
using Xunit;

public class J50_HackingTests
{
	[Fact]
	public void HackingProgressTurnsToWarningAfterItsTimeAndEndsInTheCallback()
	{
		EngineLoop.Reset();
		TestScene_testb.GameData();
		Ingame.InitScenario();
		AcSingleton<AcNetworkManager>.Instance.CreateSocket("Ingame_Socket").Notification(PlayMode.NORMAL, false);

		GameObject go = TestScene_testb.Inactive("PanelHacking", typeof(UIPanel));
		PanelHacking panel = TestScene_testb.Active<PanelHacking>(go, p =>
		{
			p.progressBar = TestScene_testb.Node(go.transform, "ProgressBar", typeof(UIProgressBar)).GetComponent<UIProgressBar>();
			p.progressBar.foregroundWidget = TestScene_testb.Node(go.transform, "ProgressBar/Foreground", typeof(UISprite)).GetComponent<UISprite>();
			p.labelCount = TestScene_testb.Node(go.transform, "Label_Count", typeof(UILabel)).GetComponent<UILabel>();
			p.barWarningFrame = TestScene_testb.Node(go.transform, "WarningFrame", typeof(UISprite), typeof(TweenAlpha));
		});
		IngameUIManager ui = TestScene_testb.Active<IngameUIManager>(TestScene_testb.Inactive("IngameUIManager"), m => m.panelHacking = panel);
		Assert.False(go.activeSelf);

		float casting = Ingame.inst.game.PlayMode.GetHackingCastingTime();
		float warning = Ingame.inst.game.PlayMode.GetHackingWarningTime(false);
		bool hacked = false;
		ui.ShowHackingUI(() => hacked = true);
		EngineLoop.RunFor(warning * 0.5f);
		Assert.True(panel.isEnable);
		Assert.Equal(0.5f * warning / casting, panel.progressBar.value, 1);
		Assert.Equal((Color)new Color32(0, 194, 112, 255), panel.labelCount.color);

		EngineLoop.RunFor(warning * 0.5f + 0.1f);
		Assert.Equal((Color)new Color32(245, 0, 0, 255), panel.labelCount.color);
		Assert.False(hacked);

		EngineLoop.RunFor(casting - warning + 0.3f);
		Assert.True(hacked);
		Assert.False(panel.isEnable);
		Assert.Equal(1f, panel.progressBar.value);
		Assert.False(panel.IsOpened());
	}
}
