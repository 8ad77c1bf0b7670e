using UnityEngine;
using Xunit;
using static TestScene_testc;

public class J28_BanTests
{
	[Fact]
	public void BanPopupAsksTheServerAndHidesTheGroupsWithNothingBanned()
	{
		EngineLoop.Reset();
		GameServer.GameServerHost.Start();
		try
		{
			Lobby();
			SignInGuest();
			GameObject prefab = TestScene_testa.Prefab("UIL_BanPopup");
			foreach (string label in new[] { "Label_Title", "Label_ModeTitle", "Label_CharacterTitle", "Table/Mode/Label_ModeDesc", "Table/Charater/Label_CharacterDesc" })
				Path<UILabel>(prefab, label);
			Path<UITable>(prefab, "Table");
			prefab.AddComponent<AcFadeControl>();
			prefab.AddComponent<AcUIL_BanPopup>();

			AcUIL_BanPopup popup = AcSingleton<AcUIPopupManager>.Instance.p_ban;
			Assert.Equal(LocalizationDB.Dynamic("출전 제한 리스트"), Label(popup, "Label_Title"));
			GameObject mode = popup.transform.Find("Table/Mode").gameObject;
			GameObject character = popup.transform.Find("Table/Charater").gameObject;
			popup.SetData();
			Assert.True(AcSingleton<AcUIManager>.Instance.p_loading.gameObject.activeSelf);
			Assert.True(EngineLoop.RunUntil(() => !AcSingleton<AcUIManager>.Instance.p_loading.gameObject.activeSelf, 600));

			Assert.False(mode.activeSelf);
			Assert.False(character.activeSelf);
			Assert.Equal(string.Empty, Label(popup, "Table/Mode/Label_ModeDesc"));
		}
		finally
		{
			GameServer.GameServerHost.Stop();
		}
	}
}
