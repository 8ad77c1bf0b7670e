/*
 * Lists the shop and technology screens, the purchase and nickname popups, the shared message
 * boxes, the popup builder's pieces and three atlases in the same name-to-lines form as the other
 * prefab tables of Scenes. Most entries are written out by hand. The shop's tab labels come from
 * Tabs, and the gacha's long layout, with its one-turn and eleven-turn result slots, comes from
 * GachaLayout; both are called while this table's initializer runs.
 */
using System.Collections.Generic;
using System.Linq;

namespace Host
{
	// The shop's prefabs: the shop screen with its tabs and parts, its categories, items and banners, the purchase
	// popups, the nickname change popup, the small shared pieces they hold (drop-down items, dots) and the atlases the
	// shop's products name; the technology screen with its roulettes, mileage shop, gacha and bear point roulette; and
	// the shared popups: the message boxes that take a text, the reward popup, the combo box item and the pieces the
	// popup builder puts together.
	public static partial class Scenes
	{
		/// <summary>
		/// The atlas entries (Common, LobbyUI_4th, PotentialIcons) hold only a root line with
		/// UIAtlas. The two message boxes start their root line with '!'. In UIL_Shop, Tabs over
		/// six tab names gives twelve label paths joined into one line ending in ':UILabel'. In the
		/// bear point roulette, Range(0, 6) yields Rewards/Reward_0 to Reward_5, joined once for
		/// their sprite and roulette item components and once more for their animation labels.
		/// </summary>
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
			{ "UIG_MessageBox_Input", new[] { "!:AcUIG_MessageBox_Input", "Label_Title Label_Message Button_OK/Label Button_Cancel/Label Input/Label:UILabel",
				"Input:UIInput", "Input.label=Input/Label" } },
			{ "UIG_MessageBox_Input_Purchase", new[] { "!:AcUIG_MessageBox_Input_Purchase", "Label_Title Label_Message Button_OK/Label Button_OK/Label_Price Button_Cancel/Label Input/Label:UILabel",
				"Button_OK/Sprite_Icon:UISprite", "Input:UIInput", "Input.label=Input/Label" } },
			{ "UIL_RewardPopup", new[] { ":AcUIL_RewardPopup,AcFadeControl,UIPanel", "Button_Close" } },
			{ "ComboBoxItem", new[] { ":UIWidget", "Label:UILabel", "Bg:UISprite,UIButton,UIDragComboBox" } },
			{ "PopupButton", new[] { ":UISprite,ArchTweenButton,Popup_Button", "Button_Label Option_Label:UILabel", "Option_Icon:UISprite" } },
			{ "PopupSubstance", new[] { ":UILabel,Popup_Substance", "Bg/Icon:UISprite", "Bg/Label:UILabel" } },
			{ "PopupInput", new[] { ":UILabel,UIInput,Popup_Input", ".label=", "Bg", "Bg_Sub:UISprite" } },
			{ "PopupImage", new[] { ":Popup_Image", "Spr_Img:UISprite" } },
			{ "PopupTooltip", new[] { ":UIButton,Popup_Tooltip", "Contents:UILabel", ".contents=Contents", ".onClick=#OnClickTooltip" } },
			{ "PopupLobbyReward", new[] { ":Popup_Reward", "._type=NotExistTitle", "Label_Number:UILabel", "Icon:UISprite" } },
			{ "PopupReward", new[] { ":Popup_Reward", "Label_Reward Label_Number:UILabel", "Icon:UISprite" } },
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
			{ "UIL_Technology", new[] { ":AcUIL_Technology,AcFadeControl,AcNotchAnchor",
				"Tabs:UIGrid", "Tabs/BTN_Season/Selected Tabs/BTN_Aglaia/Selected Tabs/BTN_Mileage/Selected Tabs/BTN_BearPoint/Selected", "Tabs/BTN_BearPoint/Sprite_RedDot:UISprite",
				"Part_Season:AcUIL_TechnologyPart_Roulette", "Part_Aglaia:AcUIL_TechnologyPart_Roulette", "Part_Season/ScrollView Part_Aglaia/ScrollView:AcUIScrollView,UIPanel",
				"Part_Season/ScrollView/Table Part_Aglaia/ScrollView/Table:UITable",
				"Part_Season/Btn_Gacha1/Label_Price Part_Season/Btn_Gacha11/Label_Price Part_Aglaia/Btn_Gacha1/Label_Price Part_Aglaia/Btn_Gacha11/Label_Price:UILabel",
				"Part_Mileage:AcUIL_TechnologyPart_Mileage", "Part_Mileage/MileageAndCredit:AcUIL_Technology_MileageAndCredit",
				"Part_Mileage/MileageAndCredit/Button_DropDown/Label_DropDown Part_Mileage/MileageAndCredit/Button_MileageInfo/Label:UILabel",
				"Part_Mileage/MileageAndCredit/UIL_DropDown_View:AcUIL_DropDown_Panel", "Part_Mileage/MileageAndCredit/UIL_DropDown_View/Grid:UIGrid",
				"Part_Mileage/MileageAndCredit/ScrollView:AcUIScrollView,UIPanel", "Part_Mileage/MileageAndCredit/ScrollView/Grid:UIGrid",
				"Part_BearPoint:AcUIL_TechnologyPart_BearPoint", "Part_BearPoint/Btn_Roulette/Label_Free:UILabel" } },
			{ "UIL_Technology_Item_Group", new[] { ":AcUIL_Technology_Item_Group", "Label Label_Warn:UILabel", "Table:UITable", "Table/Grid_Item:UIGrid" } },
			{ "UIL_Technology_Item", new[] { ":AcUIL_Technology_Item", "Label_Name Label_Grade Label_Price:UILabel", "Sprite_PriceIcon:UISprite" } },
			{ "UIL_TechnologyGacha", GachaLayout() },
			{ "UIL_TechnologyBearPoint", new[] { ":AcUIL_TechnologyBearPoint,AcFadeControl",
				string.Join(" ", Enumerable.Range(0, 6).Select(i => "Rewards/Reward_" + i)) + ":UISprite,RouletteRewardItem",
				string.Join(" ", Enumerable.Range(0, 6).Select(i => "Rewards/Reward_" + i + "/Label_Ani_Roulette_BearPoint_Reward")) + ":UILabel",
				"Btn_Spin/Label_Price:UILabel", "Btn_Close", "Result!/Label_Result:UILabel" } },
		};

		// The gacha: the fingerprint lock, the queue that reveals each prize, and the results of one or eleven turns
		// whose close button leads back to the technology screen.
		static string[] GachaLayout()
		{
			// Starts with the twelve fixed lines for the root, the lock, the product queue and the
			// result. The close button's onClick value names Result before '#', in the same form
			// as the other onClick lines of these tables.
			var lines = new List<string> { ":AcUIL_TechnologyGacha,Animator,AcFadeControl",
				"GachaRoot/Lock:GachaOpenLock", "GachaRoot/Lock/Box:UIEventTrigger", "GachaRoot/Lock/Box/Gacha_Touch_FX:ParticleSystem",
				"GachaRoot/Lock/Box/GlowAnimation/FingerGlow GachaRoot/Lock/Box/GlowAnimation/BgGlow:UISprite",
				"GachaRoot/ProductQueue:GachaProductQueue", "GachaRoot/ProductQueue/Main_Panel/Texture_White!:UITexture,GachaShowEffect",
				"GachaRoot/ProductQueue/Main_Panel/Texture_White/Texture_Image:UITexture", "GachaRoot/MainContent/Product/NameBox/Label:UILabel",
				"Result:GachaResult", "Result/Btn_Close:UIButton", "Result/Btn_Close.onClick=Result#CloseGacha" };
			// Twelve result slots get the same six lines: "Result/One/Item" plus
			// "Result/Eleven/Item1" to "Item11". Range(1, 11) counts from one, so the eleven-turn
			// slots have no Item0. With the twelve fixed lines, that makes 12 + 12 × 6 = 84 lines.
			foreach (string item in new[] { "Result/One/Item" }.Concat(Enumerable.Range(1, 11).Select(i => "Result/Eleven/Item" + i)))
				lines.AddRange(new[] { item + ":ArchTweenButton,GachaResultItem", item + "/Product/Texture:UITexture", item + "/Product/Label:UILabel",
					item + "/Product/LiveTag " + item + "/Bg/Border " + item + "/Bg/Glow " + item + "/CreditEffect/Shutter/Bg/Border:UISprite",
					item + "/CreditEffect/Shutter:TweenAlpha", item + "/CreditEffect/Shutter/Reward/Label " + item + "/CreditEffect/Shutter/Reward/Label2:UILabel" });
			// ToArray builds a new array from the list; the only shown call is the
			// UIL_TechnologyGacha entry in the table above.
			return lines.ToArray();
		}

		// A tab button of a screen: its label when selected (under the selection mark) and when not.
		static IEnumerable<string> Tabs(string at, string[] names)
		{
			// An iterator, so nothing is produced until string.Join in UIL_Shop enumerates it.
			// Each name yields two paths in order, unselected first. For example,
			// Tabs("Grid_Tab/", new[] { "BTN_IAP" }) gives "Grid_Tab/BTN_IAP/Label_UnSelected" and
			// "Grid_Tab/BTN_IAP/Selected/Label_Selected".
			foreach (string name in names)
			{
				// The prefix is joined with no separator, so it has to end in '/', as "Grid_Tab/"
				// does.
				yield return at + name + "/Label_UnSelected";
				// The selected label sits one level deeper, under the tab's Selected child.
				yield return at + name + "/Selected/Label_Selected";
			}
		}
	}
}
