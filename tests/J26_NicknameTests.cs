using BlackSurvival.Model;
using UnityEngine;
using Xunit;
using static TestScene_testc;

public class J26_NicknameTests
{
	[Fact]
	public void FreeNicknameIsCheckedThenBoughtOnTheServer()
	{
		EngineLoop.Reset();
		GameServer.GameServerHost.Start();
		try
		{
			AcUIG_MessageBox box = Lobby();
			SignInGuest();
			AcUIL_NickChangePopup popup = OpenPopup("Hunter");
			Assert.Equal("300", Label(popup, "PriceTable/PriceLabel"));

			Click(popup, "ConfirmButton");
			Assert.True(EngineLoop.RunUntil(() => Label(box, "Label_Title") == LocalizationDB.Dynamic("닉네임 변경 확인"), 600));
			Assert.Contains("Hunter", Label(box, "Label_Message"));
			Click(box, "Button_OK");
			Assert.True(EngineLoop.RunUntil(() => Label(box, "Label_Message") == LocalizationDB.Dynamic("닉네임 변경 성공"), 600));
			Assert.Equal("Hunter", AcSingleton<AcPlayerInfo>.Instance.p_user.nickname);
			Assert.Equal("Hunter", GameServer.GameServerHost.Current.Api.Find(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum).nickname);
			EngineLoop.RunFor(0.5f);
			Assert.False(popup.gameObject.activeSelf);
		}
		finally
		{
			GameServer.GameServerHost.Stop();
		}
	}

	[Fact]
	public void TooShortNicknameIsRefusedBeforeAskingTheServerAndThePopupReopens()
	{
		EngineLoop.Reset();
		GameServer.GameServerHost.Start();
		try
		{
			AcUIG_MessageBox box = Lobby();
			SignInGuest();
			AcUIL_NickChangePopup popup = OpenPopup("A");

			Click(popup, "ConfirmButton");
			Assert.Equal(LocalizationDB.Dynamic("글자수 미만"), Label(box, "Label_Message"));
			Assert.Equal(LocalizationDB.Dynamic("최소 2글자 이상\\n 닉네임을 설정해주세요."), Label(box, "Label_Title"));
			EngineLoop.RunFor(0.5f);
			Assert.False(popup.gameObject.activeSelf);
			Click(box, "Button_OK");
			Assert.True(popup.gameObject.activeSelf);
			Assert.Equal(string.Empty, popup.transform.Find("NameInput").GetComponent<UIInput>().value);
			Assert.Equal(string.Empty, AcSingleton<AcPlayerInfo>.Instance.p_user.nickname);
		}
		finally
		{
			GameServer.GameServerHost.Stop();
		}
	}

	static AcUIL_NickChangePopup OpenPopup(string nickname)
	{
		AcSingleton<AcPlayerInfo>.Instance.p_user.gem = 500;
		GameObject prefab = TestScene_testa.Prefab("UIL_NickChangePopup");
		Path<UILabel>(prefab, "TextLabel");
		Path<UIInput>(prefab, "NameInput");
		Path<UILabel>(prefab, "PriceTable/PriceLabel");
		Path<UITable>(prefab, "PriceTable");
		Path(prefab, "ConfirmButton");
		Path(prefab, "Button_Close");
		prefab.AddComponent<AcFadeControl>();
		prefab.AddComponent<AcUIL_NickChangePopup>();

		AcUIL_NickChangePopup popup = AcSingleton<AcUIPopupManager>.Instance.p_nickChange;
		popup.SetData(new Product { productId = "nickname", price = 300f });
		popup.transform.Find("NameInput").GetComponent<UIInput>().value = nickname;
		return popup;
	}
}
