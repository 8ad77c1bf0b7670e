using System.Collections.Generic;

namespace Host
{
	// The shop's prefabs: the shop screen with its tabs and parts, its categories, items and banners, the purchase
	// popups, the nickname change popup, the small shared pieces they hold (drop-down items, dots) and the atlases the
	// shop's products name.
	public static partial class Scenes
	{
		static readonly Dictionary<string, string[]> ShopPrefabs = new Dictionary<string, string[]>
		{
			{ "UIL_Shop", new[] { ":AcUIL_Shop,AcFadeControl,AcNotchAnchor",
				"TableScrollViewAnchor/ScrollView:AcUIScrollView,UIPanel", "TableScrollViewAnchor/ScrollView/Table:UITable",
				"WrapScrollViewAnchor/ScrollView:AcUIScrollView,UIPanel", "WrapScrollViewAnchor/ScrollView/Grid:UIGrid",
				"WrapScrollViewAnchor/WrapScrollViewTitle/Label_Title:UILabel", "WrapScrollViewAnchor/WrapScrollViewTitle/DropDownBox:AcUIL_SimpleComboBox",
				"WrapScrollViewAnchor/WrapScrollViewTitle/DropDownBox/Button_DropDown/Label_DropDown:UILabel",
				"WrapScrollViewAnchor/WrapScrollViewTitle/DropDownBox/UIL_DropDown_View:AcUIL_DropDown_Panel", "WrapScrollViewAnchor/WrapScrollViewTitle/DropDownBox/UIL_DropDown_View/Grid:UIGrid",
				"Grid_Tab:UIGrid", string.Join(" ", Tabs("Grid_Tab/", new[] { "BTN_Recommend", "BTN_IAP", "BTN_Item", "BTN_Skin", "BTN_VoicePack", "BTN_Potential" })) + ":UILabel",
				"Part_Recommend:AcUIL_ShopPart_Recommend", "Part_IAP:AcUIL_ShopPart_IAP", "Part_Item:AcUIL_ShopPart_Item", "Part_Skin:AcUIL_ShopPart_Skin",
				"Part_VoicePack:AcUIL_ShopPart_VoicePack", "Part_Potential:AcUIL_ShopPart_Potential" } },
			{ "UIL_ShopCategoryItem", new[] { ":AcUIL_ShopCategoryItem", "Label_Title:UILabel", "Timer/Label_Time:UILabel,AcUIL_ExpiredTimeLabel", "Table:UITable" } },
			{ "UIL_ShopBannerViewer", new[] { ":AcUIL_ShopBannerViewer,TouchGesture", "Label_Title:UILabel", "Timer/Label_Time:UILabel,AcUIL_ExpiredTimeLabel", "Table:UITable",
				"BannerList", "DotGrid:UIGrid", "Btn_RightCursor", "Btn_LeftCursor" } },
			{ "UIL_ShopBannerItem", new[] { ":AcUIL_ShopBannerItem,UIDragScrollView", "BannerTexture:UITexture", "Label_Title Label_Promotion Label_Desc Label_GoodsDesc:UILabel",
				"Btn_Buy:AcUIButton,BoxCollider2D", "Btn_Buy/Sprite_Btn:UISprite", "Btn_Buy/Table:UITable", "Btn_Buy/Table/Sprite_AssetIcon:UISprite", "Btn_Buy/Table/Label_Price:UILabel",
				"Label_ExpiredTime:UILabel,AcUIL_ExpiredTimeLabel", "Value/Label_Value:UILabel" } },
			{ "UIL_ShopItem", new[] { ":AcUIL_ShopItem", "Texture_Goods Texture_Character:UITexture", "Sprite_Goods Sprite_Bg_SkinGrade Sprite_Bg_SkinGrade_Line:UISprite",
				"Label_GoodsName Label_Goods Label_Not_Img:UILabel", "PriceCondition/Table_Price:UITable", "PriceCondition/Table_Price/Sprite_Asset:UISprite",
				"PriceCondition/Table_Price/Label_Price PriceCondition/Discount/Label_Discount FadeLock/Label_FadeLock Value/Label_Value:UILabel",
				"Texture_VoiceTicket BP Sprite_Live2d Sprite_New Sprite_Sale" } },
			{ "Common", new[] { ":UIAtlas" } },
			{ "LobbyUI_4th", new[] { ":UIAtlas" } },
			{ "PotentialIcons", new[] { ":UIAtlas" } },
			{ "UI_Dot", new[] { ":AcUI_Dot", "Sprite_Selected:UISprite" } },
			{ "UIL_DropDown_Item", new[] { ":UISprite", "Label:UILabel" } },
			{ "UIL_Purchase_Popup", new[] { ":AcUIL_Purchase_Popup,AcFadeControl,UIPanel", "Sprite_Black:UISprite",
				"Texture_Deco_Theme Texture_Emoticon_Lantern Texture_Avatar Texture_Skin VoiceTicket/Texture_Voice:UITexture",
				"ResearchTitle/Sprite_TitleIcon ResearchTitle/Sprite_TitleLabel VoiceTicket/Sprite_VoiceMark:UISprite", "OfflineGoods",
				"Sprite_AvatarBuffInfo/Label_AvatarBuffInfoTitle Sprite_AvatarBuffInfo/Label_AvatarBuffInfoDesc:UILabel",
				"Tags:UIGrid", "Tags/Sprite_Live2D Tags/Button_Voice Tags/Button_AvatarBuff", "Label_Name Label_Desc Label_Info:UILabel",
				"Button_Purchase/Price:UITable", "Button_Purchase/Price/Sprite_Icon:UISprite", "Button_Purchase/Price/Label Button_Action/Label:UILabel", "Button_Close" } },
			{ "UIL_Simple_Purchase_Popup", new[] { ":AcUIL_Simple_Purchase_Popup,AcFadeControl,UIPanel", "Sprite_Black Sprite_Goods:UISprite", "Label_Message:UILabel",
				"BpTag", "Btn_ToolTip", "Button_Purchase/Table:UITable", "Button_Purchase/Table/Sprite_Icon:UISprite", "Button_Purchase/Table/Label:UILabel", "Button_Close" } },
			{ "UIL_NickChangePopup", new[] { ":AcUIL_NickChangePopup,AcFadeControl,UIPanel", "TextLabel:UILabel", "NameInput:UIInput", "NameInput/Label:UILabel", "NameInput.label=NameInput/Label",
				"PriceTable:UITable", "PriceTable/Sprite_Icon:UISprite", "PriceTable/PriceLabel:UILabel", "ConfirmButton/Label:UILabel", "Button_Close" } },
		};

		// A tab button of a screen: its label when selected (under the selection mark) and when not.
		static IEnumerable<string> Tabs(string at, string[] names)
		{
			foreach (string name in names)
			{
				yield return at + name + "/Label_UnSelected";
				yield return at + name + "/Selected/Label_Selected";
			}
		}
	}
}
