/*
 * Opens character 1's detail, selects its second skin and presses the boast button. It checks the
 * share screen's nickname, skin name and full-size image, then presses capture and expects exactly
 * one screenshot file. The Screenshot folder is removed before and after, so the file count
 * reflects only this run.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class J11_ShareTests
{
	[Fact]
	public void TheCharacterDetailsBoastButtonSharesTheChosenSkinAndSavesAScreenshot()
	{
		// Path.Combine joins the folder name onto Application.dataPath.
		string folder = Path.Combine(Application.dataPath, "Screenshot");
		// Removing any earlier folder lets Assert.Single count only this run's capture.
		if (Directory.Exists(folder))
			Directory.Delete(folder, true);
		try
		{
			// The default Play is expected to name the player Survivor, as the share label assert
			// requires.
			using (new Play())
			{
				Play.Press("UIL_Lobby/BTN_Character");
				Play.Press("UIL_Character/ScrollView/Grid/UIL_Character_Item(Clone)0");
				Play.Wait(0.5f);
				Play.Press("UIL_CharacterDetail/Skin/ScrollView/Grid/UIL_CharacterDetail_Item(Clone)1");
				Play.Press("UIL_CharacterDetail/Button_Boast");

				Assert.Equal(string.Format(LocalizationDB.Dynamic("SB_NICKNAME_01"), "Survivor"), Play.Text("UIL_Share/Label_Name"));
				Assert.Equal(LocalizationDB.Dynamic("skinName_01002"), Play.Text("UIL_Share/Label_Skin"));
				Assert.Equal("CharFull_1002", Play.Shown<UITexture>("UIL_Share/SkinRenderer/Texture_Skin").mainTexture.name);

				Play.Press("UIL_Share/Button_Capture");
				Play.Until(() => Play.Shown("UIG_MessageBox") != null);
				Assert.Equal(LocalizationDB.Dynamic("SB_SHARE_FILESAVE_01"), Play.Text("UIG_MessageBox/Label_Message"));
				// The glob matches only captures named BsScreenshot_*.jpg, and exactly one must
				// exist.
				Assert.Single(Directory.GetFiles(folder, "BsScreenshot_*.jpg"));
				Play.Press("UIL_Share/Button_Close");
				Assert.Null(Play.Shown("UIL_Share"));
				Assert.NotNull(Play.Shown("UIL_CharacterDetail/Stat"));
			}
		}
		finally
		{
			// Runs even when an assert throws, so later runs start without leftover screenshots.
			if (Directory.Exists(folder))
				Directory.Delete(folder, true);
		}
	}
}
