using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestScene_testa;

public class J14_CollectionTests
{
	[Fact]
	public void CollectionListsTheBagByTabSelectsTheFirstItemAndSaysWhenATabIsEmpty()
	{
		EngineLoop.Reset();
		try
		{
			StartServerWithGameDB();
			LoadGameText();
			LobbyGlobalUI();
			SignInGuest();
			LobbyApi.LobbyInitResult lobby = Request<LobbyApi.LobbyInitResult>(LobbyApi.lobby());
			AcSingleton<AcPlayerInfo>.Instance.p_invenManager.Replace(lobby.invenGoodsList);

			var spec = new List<string> { "Label_NoData:UILabel", "ScrollView/Grid:UIGrid", "ScrollView:UIPanel,AcUIScrollView", "DragScrollView:UIDragScrollView",
				"ItemInfo/Label_Type:UILabel", "ItemInfo/Sprite_Icon:UISprite", "ItemInfo/Texture_Icon:UITexture", "ItemInfo/Label_Name:UILabel",
				"ItemInfo/Label_Amount:UILabel", "ItemInfo/Label_Desc:UILabel", "ItemInfo/ButtonTable:UITable", "ItemInfo/ButtonTable/Button_Sale/Label:UILabel",
				"ItemInfo/ButtonTable/Button_Sale:AcUIButton", "ItemInfo/ButtonTable/Button_Interaction/Label:UILabel",
				"ItemInfo/ButtonTable/Button_Interaction:AcUIButton", "ItemInfo:AcUIL_CollectionItemInfoView", "Grid_Tab:UIGrid" };
			foreach (string tab in new[] { "BTN_All", "BTN_Period", "BTN_Item", "BTN_Lantern", "BTN_VoicePack", "BTN_Bgm", "BTN_Emoticon", "BTN_SpecialEffect" })
				spec.AddRange(new[] { "Grid_Tab/" + tab + "/Selected", "Grid_Tab/" + tab + "/Label_Selected:UILabel", "Grid_Tab/" + tab + "/Label_UnSelected:UILabel" });
			spec.Add(":AcUIL_Collection");
			Build(Prefab("UIL_Collection"), spec.ToArray());
			Build(Prefab("UIL_CollectionItem"), "Sprite_Item:UISprite", "Texture_Item:UITexture", "Sprite_TypeIcon:UISprite", "Label_Desc:UILabel", "Selected", ":AcUIL_CollectionItem");

			AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Collection);
			Transform screen = AcSingleton<AcUIManager>.Instance.p_collectionUI.transform;
			AcUIL_CollectionItem[] all = Items(screen);
			Assert.Equal(5, all.Length);
			Assert.True(all[0].transform.Find("Selected").gameObject.activeSelf);
			Assert.True(screen.Find("Grid_Tab/BTN_All/Selected").gameObject.activeSelf);

			screen.Find("Grid_Tab/BTN_Bgm").gameObject.SendMessage("OnClick");
			AcUIL_CollectionItem bgm = Assert.Single(Items(screen));
			Assert.Equal(BlackSurvival.Model.GoodsType.BGM, bgm.p_bindItemInfo.invenGoods.goodsType);
			Assert.True(bgm.transform.Find("Selected").gameObject.activeSelf);

			screen.Find("Grid_Tab/BTN_VoicePack").gameObject.SendMessage("OnClick");
			Assert.True(screen.Find("Label_NoData").gameObject.activeSelf);
			Assert.Equal("MYBAG_EMPTY_05", screen.Find("Label_NoData").GetComponent<UILabel>().text);
			Assert.False(screen.Find("ScrollView").gameObject.activeSelf || screen.Find("ItemInfo").gameObject.activeSelf);
		}
		finally
		{
			GameServer.GameServerHost.Stop();
		}
	}

	static AcUIL_CollectionItem[] Items(Transform screen)
	{
		return screen.Find("ScrollView/Grid").GetComponentsInChildren<AcUIL_CollectionItem>().Where(x => x.p_bindItemInfo != null && x.p_bindItemInfo.bindItem == x).ToArray();
	}
}
