using UnityEngine;
using Xunit;

public class Core_SingletonTests
{
	public class HelpPanel : Lobby_Panel<HelpPanel>
	{
	}

	[Fact]
	public void LobbyPanelsRegisterWithTheOneManagerThatClosesThem()
	{
		EngineLoop.Reset();
		GameObject go = new GameObject("Lobby_Help", typeof(UIPanel));
		HelpPanel panel = go.AddComponent<HelpPanel>();
		Assert.Contains(panel, AcSingleton<LobbyPanelManager>.Instance.getPanels());

		panel.open();
		EngineLoop.RunFor(0.5f);
		Assert.True(panel.IsOpened());

		AcSingleton<LobbyPanelManager>.Instance.closeAll();
		EngineLoop.RunFor(0.5f);
		Assert.False(panel.IsOpened(false));
		Assert.False(go.activeSelf);

		Object.Destroy(go);
		EngineLoop.Step();
		Assert.DoesNotContain(panel, AcSingleton<LobbyPanelManager>.Instance.getPanels());
	}
}
