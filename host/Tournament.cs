/*
 * Builds string node lists for the tournament rank screen, its ranking row, the shop, a shop row
 * and a drop-down row, and stores them in TournamentPrefabs by prefab name. Repeated tab and page
 * blocks come from RankTab and from Enumerable.Range loops instead of being written out.
 */
using System.Collections.Generic;
using System.Linq;

namespace Host
{
	// The tournament's rank screen (real-time and accumulated rankings by league, with their rows) and its shop (the
	// goods bought with tournament points, their categories and the skin banner).
	public static partial class Scenes
	{
		// A tab with its two labels and its selected mark.
		static string[] RankTab(string at)
		{
			// Returns two entries: the tab's two labels under at, marked UILabel, and the bare
			// Selected node with no component list.
			return new[] { Under(at + "/", "Label_Selected", "Label_UnSelected") + ":UILabel", at + "/Selected" };
		}

		/// <summary>
		/// Range(0, 6) yields 0 to 5, which makes league tabs Tab_BT_00 to Tab_BT_05 by appending
		/// one digit to a literal '0', so this naming only holds for indexes up to 9. Range(1, 5)
		/// makes Page_1 to Page_5, each a label with its selection line.
		/// </summary>
		static readonly Dictionary<string, string[]> TournamentPrefabs = new Dictionary<string, string[]>
		{
			{ "UIL_TournamentRank", new[] { ":AcUIL_TournamentRank,AcFadeControl,AcNotchAnchor", "Label_End:UILabel",
				"Part_RealTime:AcUIL_TournamentRankPart_RealTime", "Part_Accumulate:AcUIL_TournamentRankPart_Accumulate",
				"RankInfo/Texture_LightBg:UITexture", "RankInfo/Sprite_TierIcon RankInfo/Sprite_IconBg:UISprite",
				Under("RankInfo/", "Label_State", "Label_Nickname", "Label_RankInfo_Rank", "Label_RankInfo_User", "Label_RankInfo_State") + ":UILabel",
				Under("RankInfo/Participation/", "Prize/Label_PrizeMoney_Number", "Prize/Label_Prize", "Label_Rank_Number", "Label_Rank",
					"TP_Win_Number/Label_Win_Number", "TP_Win_Number/Label_TP_Number") + ":UILabel", "RankInfo/NonParticipation",
				"RankInfo/Grid_RankTab:UIGrid", "RankInfo/Grid_RankItem:UIGrid", "RankInfo/Grid_RankItem.maxPerLine=5", "RankInfo/Btn_Page_L RankInfo/Btn_Page_R" }
				.Concat(RankTab("Tab_RealTimeRank")).Concat(RankTab("Tab_Accumulate"))
				.Concat(Enumerable.Range(0, 6).SelectMany(i => RankTab("RankInfo/Grid_RankTab/Tab_BT_0" + i)))
				.Concat(Enumerable.Range(1, 5).SelectMany(i => new[] { "RankInfo/Grid_Page/Page_" + i + ":UILabel", "RankInfo/Grid_Page/Page_" + i + "/Sprite_Select_Line" })).ToArray() },
			{ "UIL_TournamentRank_Item", new[] { ":AcUIL_TournamentRank_Item", "RankIcon Sprite_Number UserTier:UISprite", "Label_Number UserName:UILabel",
				Under("", "RealTime_info/State_Label", "RealTime_info/PrizeMoney", "Accumulate_info/Win", "Accumulate_info/TP") + ":UILabel" } },
			{ "UIL_TournamentShop", new[] { ":AcUIL_TournamentShop,AcFadeControl,AcNotchAnchor", "Label_Selected Label_Recommend Label_SkinName:UILabel", "Btn_Select",
				"DropBox:UIPanel", "DropBox/Grid:UIGrid", "ScrollView:AcUIScrollView,UIPanel", "ScrollView/Grid:UIGrid",
				"Banner:TouchGesture", "Banner/Item:AcUIL_TournamentShop_Banner_Item,Animator", "Banner/Item/Texture_Skin Banner/Item/Texture_Skin02:UITexture",
				"Grid_BannerTab:UIGrid", "Grid_BannerTab.maxPerLine=3", "Grid_BannerTab/Tab/Sprite_Select", "Sprite_BannerTabLine:UISprite" } },
			{ "UIL_TournamentShop_Item", new[] { ":AcUIL_TournamentShop_Item", "Texture_Goods:UITexture", "Label_GoodsName Label_Have TP/Label_TP:UILabel",
				"Skin/Sprite_LiveTag", "Skin/Sprite_Bg_SkinGrade Skin/Sprite_Bg_SkinGrade_Line SubGoods/Sprite_Title SubGoods/Sprite_TitleLabel:UISprite",
				"Monologue/Character:UITexture", "OfflineGoods" } },
			{ "UIL_TournamentShop_DropBox_Item", new[] { ":AcUIL_Tournament_Shop_DropBox_Item", "Label:UILabel", "Sprite_Select" } },
		};
	}
}
