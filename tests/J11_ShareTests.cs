using System.IO;
using UnityEngine;
using Xunit;
using static TestScene_testa;

public class J11_ShareTests
{
	[Fact]
	public void ShareShowsTheSkinChosenInTheCharacterDetailAndCaptureSavesTheScreenshot()
	{
		EngineLoop.Reset();
		string folder = Path.Combine(Application.dataPath, "Screenshot");
		try
		{
			StartServerWithGameDB();
			LoadGameText();
			LobbyGlobalUI();
			SignInGuest();
			int answers = 0;
			CharacterApi.RequestAllCharacterList(res => answers++);
			CharacterApi.RequestAllCharacterSkinList(res => answers++);
			Assert.True(EngineLoop.RunUntil(() => answers == 2, 3000));
			CharacterDetailPrefabs();
			AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Character_Detail);
			EngineLoop.Step();
			AcUIL_CharacterDetail detail = AcSingleton<AcUIManager>.Instance.p_characterDetailUI;
			detail.SelectCharacter(1, true);
			EngineLoop.Step();
			AcUIL_CharacterDetail_Item[] items = detail.GetComponentsInChildren<AcUIL_CharacterDetail_Item>();
			Assert.Equal(2, items.Length);
			items[0].OnClick_Btn();

			GameObject go = new GameObject("UIL_Share");
			go.SetActive(false);
			Build(go, "Button_Close", "Button_Share", "Button_Capture", "Sprite_QR:UISprite", "Label_Name:UILabel", "Label_Skin:UILabel",
				"Sprite_Title:UISprite", "Sprite_Title_Label:UISprite");
			TestScene_testb.Skin(go.transform, "SkinRenderer");
			AcUIL_Share share = go.AddComponent<AcUIL_Share>();
			share.Show();
			EngineLoop.Step();

			Assert.Equal("Nadja", go.transform.Find("Label_Skin").GetComponent<UILabel>().text);
			Assert.False(go.transform.Find("Sprite_Title").gameObject.activeSelf);
			Assert.Equal("CharFull_1001", go.transform.Find("SkinRenderer/Texture_Skin").GetComponent<UITexture>().mainTexture.name);
			Assert.Equal("Boast_Lobby_QR_Global", go.transform.Find("Sprite_QR").GetComponent<UISprite>().spriteName);
			Assert.False(go.transform.Find("Button_Share").gameObject.activeSelf);

			go.transform.Find("Button_Capture").SendMessage("OnClick");
			EngineLoop.Step();
			Assert.False(go.transform.Find("Button_Capture").gameObject.activeSelf);
			Assert.False(share._OnBack());
			Assert.True(go.activeSelf);
			Assert.True(EngineLoop.RunUntil(() => AcSingleton<AcUIManager>.Instance.p_messageBox.gameObject.activeSelf, 300));
			Assert.Single(Directory.GetFiles(folder, "BsScreenshot_*.jpg"));
			Assert.False(AcSingleton<AcUIManager>.Instance.p_loading.p_isLoading);
			Assert.True(go.transform.Find("Button_Capture").gameObject.activeSelf);
			Assert.True(share._OnBack());
			Assert.False(go.activeSelf);
		}
		finally
		{
			GameServer.GameServerHost.Stop();
			if (Directory.Exists(folder))
				Directory.Delete(folder, true);
		}
	}
}
