/*
 * Holds the battle scene's layout as static string tables in a small path language, plus helpers
 * that generate the entries it repeats. The Ingame array lists the scene's own objects, and a
 * '<Name' there refers to a layout keyed Name in BattlePrefabs. The helpers return runs of entries
 * for recurring pieces: skill buttons, mastery marks, item options, property lists, player rows,
 * reward entries, map areas and the two item searches. The dictionary initializer joins their
 * output with literal entries through Concat and ToArray. Rows expands one numbered format into a
 * space-separated list, which lets a single entry name many objects at once.
 */
using System.Collections.Generic;
using System.Linq;

namespace Host
{
	// The battle scene (Ingame) as its scene file holds it: the scene object, the UI root with its camera and under it
	// the HUD and every in-game panel, each panel a layout of its own placed in the scene; and the prefabs the panels load.
	public static partial class Scenes
	{
		/// <summary>
		/// Entries take a few shapes. In 'path:A,B', one or more space-separated paths receive the
		/// comma-separated components A and B. In 'path&lt;Name', the BattlePrefabs layout keyed
		/// Name is placed at that path. In 'path.field=value', a field is set, and the value may be
		/// another path of this table, as Ingame_MiniMap's desc points at MiniMapDesc. A path with
		/// none of these marks only names an object. Paths nest by '/', so the panels hang below
		/// UI%20Root/Camera (HackObject one level deeper), while IngameProgress and
		/// BattleSceneObject sit at the top level. A few paths carry a trailing '!', kept exactly
		/// as written.
		/// </summary>
		static readonly string[] Ingame =
		{
			"UI%20Root:UIRoot", "UI%20Root/Camera:Camera,UICamera",
			"UI%20Root/Camera/BloodEffect<BloodEffect", "UI%20Root/Camera/Basic<Basic",
			"UI%20Root/Camera/PopUp!<PopUp", "UI%20Root/Camera/CastingUI<CastingUI", "UI%20Root/Camera/EffectManager<EffectManager",
			"UI%20Root/Camera/MainCollider<MainCollider", "UI%20Root/Camera/IngameRoot/HackObject<HackObject",
			"UI%20Root/Camera/Ingame_ItemPopup<Ingame_ItemPopup", "UI%20Root/Camera/Ingame_CharInfo<Ingame_CharInfo", "UI%20Root/Camera/Ingame_MakeItem<Ingame_MakeItem",
			"UI%20Root/Camera/Ingame_TreeNavigator<Ingame_TreeNavigator", "UI%20Root/Camera/MiniMapDesc<MiniMapDesc", "UI%20Root/Camera/Ingame_MiniMap<Ingame_MiniMap",
			"UI%20Root/Camera/Ingame_MiniMap.desc=UI%20Root/Camera/MiniMapDesc", "UI%20Root/Camera/MoveMapEffect<MoveMapEffect",
			"UI%20Root/Camera/BackGroundMap<BackGroundMap", "UI%20Root/Camera/SearchManager<SearchManager", "UI%20Root/Camera/Ingame_Choices!<Ingame_Choices",
			"UI%20Root/Camera/Ingame_Corpse<Ingame_Corpse", "UI%20Root/Camera/Ingame_Rest<Ingame_Rest", "UI%20Root/Camera/Ingame_RememberBox<Ingame_RememberBox",
			"UI%20Root/Camera/Ingame_Chat<Ingame_Chat", "UI%20Root/Camera/Ingame_AliveList<Ingame_AliveList", "UI%20Root/Camera/FieldSkillPanel<FieldSkillPanel",
			"UI%20Root/Camera/DamageEffect<DamageEffect", "UI%20Root/Camera/Ingame_EnemyInfo<Ingame_EnemyInfo", "UI%20Root/Camera/BattleCharacter<BattleCharacter",
			"UI%20Root/Camera/PanelStatusIcon<PanelStatusIcon", "UI%20Root/Camera/Emoji<Emoji", "UI%20Root/Camera/EventEffect<EventEffect",
			"UI%20Root/Camera/PanelTeamStatus<PanelTeamStatus", "UI%20Root/Camera/PanelAllTeamPlayers<PanelAllTeamPlayers",
			"UI%20Root/Camera/PanelTextAlert<PanelTextAlert", "UI%20Root/Camera/PanelStartWeapon<PanelStartWeapon", "UI%20Root/Camera/Ingame_StartEquip<Ingame_StartEquip",
			"UI%20Root/Camera/GameOverEffect<GameOverEffect", "UI%20Root/Camera/GameWinEffect<GameWinEffect", "UI%20Root/Camera/Tournament_Win_Panel<Tournament_Win_Panel",
			"UI%20Root/Camera/Ingame_Result<Ingame_Result", "UI%20Root/Camera/Ingame_Result_Players<Ingame_Result_Players", "UI%20Root/Camera/Share<Share",
			"UI%20Root/Camera/RankUpEffect<RankUpEffect", "UI%20Root/Camera/RankDownEffect<RankDownEffect", "UI%20Root/Camera/IngameLoading!<IngameLoading",
			"UI%20Root/Camera/Ingame_Cursor<Ingame_Cursor", "UI%20Root/Camera/BackKeyControl:BackKeyControl", "UI%20Root/Camera/Ingame_Door<Ingame_Door", "UI%20Root/Camera/ScenarioManager<ScenarioManager", "UI%20Root/Camera/IntroEffect<IntroEffect",
			"IngameProgress:IngameProgress", "BattleSceneObject:AcBattleSceneObject",
		};

		// Paths numbered from..to in a format, as one space-separated list.
		static string Rows(string format, int from, int to)
		{
			// Enumerable.Range(from, to - from + 1) yields from through to inclusive, and
			// string.Format puts each number into {0}. For example, Rows("Inven_0{0}", 1, 3) gives
			// "Inven_01 Inven_02 Inven_03", and "{0:00}" pads to two digits, so 7 becomes "07"
			// while 12 stays "12". A format may hold a space, so each number can add two paths, as
			// "ItemFrame_0{0} ItemFrame_0{0}/Info/Btn_Get" does. When to is from - 1 the count is
			// zero and the result is empty. A lower to makes Range throw
			// ArgumentOutOfRangeException. Because the whole path goes through string.Format, a
			// literal brace in it would raise FormatException.
			return string.Join(" ", Enumerable.Range(from, to - from + 1).Select(i => string.Format(format, i)));
		}

		// A skill button of the HUD with its icon, cover, cool time and name.
		static string[] SkillButton(string path)
		{
			// Returns nine entries for one button rooted at path. The first three give components:
			// the root receives SkillButton, UISprite, ArchTweenButton and BoxCollider2D, the Icon
			// and Cover children share UISprite through one space-separated entry, and the two
			// labels share UILabel. The other six set fields on the root; button and
			// buttonCollider both point at the root itself. For example,
			// SkillButton("FieldCommand/Skill") yields "FieldCommand/Skill/Icon
			// FieldCommand/Skill/Cover:UISprite" and
			// "FieldCommand/Skill.cooltime=FieldCommand/Skill/Label_Cooltime". Basic calls it
			// three times and sets each button's onClick in its own entries, since none is bound
			// here.
			return new[] { path + ":SkillButton,UISprite,ArchTweenButton,BoxCollider2D", path + "/Icon " + path + "/Cover:UISprite", path + "/Label_Cooltime " + path + "/Label_Name:UILabel",
				path + ".button=" + path, path + ".buttonCollider=" + path, path + ".icon=" + path + "/Icon", path + ".cover=" + path + "/Cover",
				path + ".cooltime=" + path + "/Label_Cooltime", path + ".skillName=" + path + "/Label_Name" };
		}

		/// <summary>
		/// Entries for a MasteryUI whose Main and Sub children are sprites with an Animator, and
		/// whose mainRank and subRank fields point at those children. Basic places one,
		/// Ingame_CharInfo places two (for its current and next rank marks), and every PlayerRow
		/// places one more under Icon_Mastery_Grade.
		/// </summary>
		static string[] Mastery(string path)
		{
			// The four entries are built from path alone. For example, Mastery("X") gives
			// "X:MasteryUI", "X/Main X/Sub:UISprite,Animator", "X.mainRank=X/Main" and
			// "X.subRank=X/Sub". Callers pass the full path inside their layout, such as
			// CharacterStatus/Container/MasteryBox/Obj_Rank, so the result can be concatenated
			// straight into that layout's entries.
			return new[] { path + ":MasteryUI", path + "/Main " + path + "/Sub:UISprite,Animator", path + ".mainRank=" + path + "/Main", path + ".subRank=" + path + "/Sub" };
		}

		// A found item's two marks (its options), each a frame sprite and a label, under its frame.
		static string[] Options(string path)
		{
			// Path is joined to "Option_0" and "Option_1" with no separator, so callers pass it
			// with a trailing slash: Options("ItemFrame_01/") makes ItemFrame_01/Option_0 and
			// ItemFrame_01/Option_1. Select builds those two roots, then SelectMany expands each
			// into five entries: the ItemPopup_Option component, a UISprite child, a UILabel
			// child, and the sprite and label fields. That gives ten strings per call, option 0
			// first. Ingame_ItemPopup calls it once for each of its three found-item frames and
			// once for ItemFrameBasic, and lists the same two option paths in its optionObjects
			// and itemPopup_Options fields.
			return new[] { "Option_0", "Option_1" }.Select(o => path + o).SelectMany(o => new[] { o + ":ItemPopup_Option", o + "/Sprite:UISprite", o + "/Label:UILabel",
				o + ".sprite=" + o + "/Sprite", o + ".label=" + o + "/Label" }).ToArray();
		}

		/// <summary>
		/// Entries for an Item_Properties list at path holding count rows, Prop_0 to Prop_(count -
		/// 1), each an Item_PropertyItem with a name label and a value label. The list's own
		/// entries come after all its rows. Ingame_CharInfo builds a similar three-row list under
		/// AbilityInfo inline rather than through this helper, with Stat_ rows and an
		/// Ingame_CharInfo_Stat root.
		/// </summary>
		static string[] PropertyItems(string path, int count)
		{
			// Each row yields four entries: its component, one UILabel entry covering Label_Name
			// and Label_Value, and the prop_nameLabel and valueLabel fields. After the rows come
			// the list's component and its items field, which names the rows in order through
			// Rows(path + "/Prop_{0}", 0, count - 1). For count 2 that is "path/Prop_0
			// path/Prop_1", and the call returns 4 × 2 + 2 = 10 entries. With count 0 there are no
			// rows and items gets an empty list. A negative count makes Enumerable.Range throw.
			// Ingame_ItemPopup and Ingame_MakeItem both pass 2.
			return Enumerable.Range(0, count).SelectMany(i => new[] { path + "/Prop_" + i + ":Item_PropertyItem", path + "/Prop_" + i + "/Label_Name " + path + "/Prop_" + i + "/Label_Value:UILabel",
				path + "/Prop_" + i + ".prop_nameLabel=" + path + "/Prop_" + i + "/Label_Name", path + "/Prop_" + i + ".valueLabel=" + path + "/Prop_" + i + "/Label_Value" })
				.Concat(new[] { path + ":Item_Properties", path + ".items=" + Rows(path + "/Prop_{0}", 0, count - 1) }).ToArray();
		}

		// A player row of the alive list and the result's player list.
		static string[] PlayerRow(string path, string component)
		{
			// One row gives thirteen literal entries, many naming several paths, then the four
			// Mastery entries for Icon_Mastery_Grade, and last the path with the given component:
			// 18 in all. Six slots, Item_01 to Item_06 under ParentView1/Items, get
			// ResultDetailItem and ArchTooltip, and their Tx_Icon children a UITexture, through
			// two Rows calls over 1 to 6. Seven label names are joined under path into one UILabel
			// entry; Table/Label_Name is among them, nested in the UITable. The alive list passes
			// AliveListItem and the result's players pass ResultPlayerItem, each for ten rows
			// UserListInfo_01 to UserListInfo_10.
			return new[] { path + "/ParentView1 " + path + "/tagSlayer", path + "/Spr_CharProfile:UITexture", path + "/Spr_CharProfileBG:UISprite",
				string.Join(" ", new[] { "Label_KillCount", "Label_DeathCount", "Label_Level", "Label_AssistCount", "Label_Time", "Label_MonsterCount", "Table/Label_Name" }.Select(l => path + "/" + l)) + ":UILabel",
				path + "/Table:UITable", path + "/ResearchResult " + path + "/Table/Sprite_Title " + path + "/PotentialIcon " + path + "/PotentialIcon/Frame " + path + "/Icon_Mastery " + path + "/MyTeamMark " + path + "/Mute_Icon:UISprite",
				path + "/Mute_Icon/Mute_Button:UISprite,ArchTweenButton", Rows(path + "/ParentView1/Items/Item_{0:00}", 1, 6) + ":ResultDetailItem,ArchTooltip",
				Rows(path + "/ParentView1/Items/Item_{0:00}/Tx_Icon", 1, 6) + ":UITexture", path + "/ParentView1/Offence/Desc " + path + "/ParentView1/Defense/Desc:UILabel",
				path + "/ParentView2/WinLose/LabelWin " + path + "/ParentView2/WinLose/LabelLose " + path + "/ParentView2/WinLose/LabelDeadReason " + path + "/ParentView2/PlayerDamage " + path + "/ParentView2/MonsterDamage:UILabel",
				path + "/ParentView2/SeasonIcon/Icon:UISprite", path + "/ParentView2/AddButton:UISprite,ArchTweenButton" }
				.Concat(Mastery(path + "/Icon_Mastery_Grade")).Concat(new[] { path + ":" + component }).ToArray();
		}

		/// <summary>
		/// Entries for one IngameRewardEntry at path. They give its title and desc labels, its
		/// reward and up icons, the group number it belongs to, and whether it heads that group.
		/// When gage is true, a progress bar child and the field pointing at it are added.
		/// </summary>
		static string[] RewardEntry(string path, int group, bool title, bool gage)
		{
			// Only the root entry has a trailing '!' before its colon; the children and the fields
			// are named without it. Group and title are joined by string concatenation, so the int
			// prints in decimal and the bool as "True" or "False". For example,
			// RewardEntry("Left/Exp", 1, false, true) gives "Left/Exp.groupNumber=1" and
			// "Left/Exp.isGroupTitle=False". Without gage the call returns nine entries; with it,
			// "Left/Exp/Bar:UIProgressBar" and a progressBar field make eleven. In Ingame_Result
			// only Left/Exp asks for the bar. Each Right group g, from 0 to 2, is one title entry
			// with isGroupTitle True followed by five entries of group g.
			return new[] { path + "!:IngameRewardEntry", path + "/Title " + path + "/Desc:UILabel", path + "/Icon " + path + "/Up:UISprite",
				path + ".title=" + path + "/Title", path + ".desc=" + path + "/Desc", path + ".rewardIcon=" + path + "/Icon", path + ".upIcon=" + path + "/Up",
				path + ".groupNumber=" + group, path + ".isGroupTitle=" + title }
				.Concat(gage ? new[] { path + "/Bar:UIProgressBar", path + ".progressBar=" + path + "/Bar" } : new string[0]).ToArray();
		}

		/// <summary>
		/// Entries for one clickable area of the minimap at path, where the last path segment also
		/// serves as its option number. Ingame_MiniMap is its only caller. FieldSkillPanel writes
		/// its own shorter area entries inline, using PolygonCollider2D and FieldSkillPanelField in
		/// place of the components given here.
		/// </summary>
		static string[] MapField(string path)
		{
			// Fourteen entries: the area's components, a name plate with its label and a skill
			// UIGrid, a warning sprite with two children, a safety effect with TweenAlpha, a ban
			// mark, a position sprite with a count label, and a teamPlayer child with
			// MiniMapTeamCountView, then two fields. optionNumber takes the text after the last
			// '/', or the whole path when there is none. So MapField("Map/14") sets
			// "Map/14.optionNumber=14" and binds "Map/14.onClick=#OnClickPlace(Map/14)", passing
			// the area's own path. The minimap calls it with "Map/" and a number, once per
			// distinct number from MapFields and 1 to 22.
			return new[] { path + ":UISprite,UIPlayAnimation,ArchTweenButton,ButtonProperty,BoxCollider2D", path + "/Nameback:UISprite", path + "/Nameback/Label_MapName:UILabel", path + "/Nameback/MapSkill:UIGrid",
				path + "/Spr_Warning:UISprite", path + "/Spr_Warning/Spr_WarningIcon", path + "/Spr_Warning/Sprite:UISprite", path + "/SafetyEffect:UISprite,TweenAlpha", path + "/Spr_Ban",
				path + "/Position:UISprite", path + "/Position/Label_Count:UILabel", path + "/teamPlayer:MiniMapTeamCountView", path + ".optionNumber=" + path.Split('/').Last(),
				path + ".onClick=#OnClickPlace(" + path + ")" };
		}

		// The craft panel's search, opened by its button: the item types' buttons, each type's toggles (weapon kinds, armour
		// slots, foods, others; the blade, chest, health food and material toggles start on), each type a group of its own, and
		// the listed items, a press on one opening its making.
		static IEnumerable<string> CraftSearch()
		{
			// types fixes each category's position, which decides the toggle group numbers further
			// down. checks lists the 18 toggles: eight weapon, five armor, two food and three
			// miscellany. Their order is the order their Collider paths are joined into the single
			// UIToggle entry and the order of their per-toggle entries. Each check name is a
			// category and an index joined by '_'. The part before '_' has to be one of types,
			// since IndexOf would otherwise return -1 and put the toggle in group 10.
			string[] types = { "Weapon", "Armor", "Food", "Miscellany" }, checks = { "Weapon_01", "Weapon_06", "Weapon_04", "Weapon_08", "Weapon_05", "Weapon_02",
				"Weapon_07", "Weapon_12", "Armor_02", "Armor_03", "Armor_01", "Armor_04", "Armor_05", "Food_06", "Food_07", "Miscellany_09", "Miscellany_14", "Miscellany_13" };
			// Maps a check name to its toggle's path under the category parent. For example,
			// At("Armor_03") splits off "Armor" and gives
			// "SearchParent/Check_Armor/Check_Armor_03". The four parents are the Check_Weapon,
			// Check_Armor, Check_Food and Check_Miscellany objects that Ingame_MakeItem lists as
			// bare paths.
			string At(string c) => "SearchParent/Check_" + c.Split('_')[0] + "/Check_" + c;
			// Entries come in a fixed order: the from and to fields, the search button with its
			// OnClickSearchPanel click, the four BigType buttons, one UIToggle entry for all 18
			// Collider children, the four toggles set True, then each toggle's group and onChange,
			// then the BigType option numbers and clicks, and last the twelve list slots. A group
			// is 11 plus the category's index, so weapon toggles share group 11 and miscellany
			// group 14. onChange passes the check's path and its own Collider.value. A slot's
			// optionNumber is its last two characters parsed, so SearchItem_07 gets 7, counting
			// from 1. The sequence is lazy until Ingame_MakeItem's ToArray.
			return new[] { "MakeParent.from=0", "SearchParent.to=0", "MakeParent/HighRank_Box", "MakeParent/SearchBtn:UISprite,ArchTweenButton,BoxCollider2D",
				"MakeParent/SearchBtn.onClick=#OnClickSearchPanel", Rows("SearchParent/BigType_0{0}", 1, 4) + ":ButtonProperty,ArchTweenButton,BoxCollider2D",
				string.Join(" ", checks.Select(c => At(c) + "/Collider")) + ":UIToggle,BoxCollider2D" }
				.Concat(new[] { "Weapon_02", "Armor_02", "Food_06", "Miscellany_09" }.Select(c => At(c) + "/Collider.value=True"))
				.Concat(checks.SelectMany(c => new[] { At(c) + "/Collider.group=" + (11 + types.ToList().IndexOf(c.Split('_')[0])),
					At(c) + "/Collider.onChange=#SetCheckBox(" + At(c) + "," + At(c) + "/Collider.value)" }))
				.Concat(Enumerable.Range(1, 4).SelectMany(i => new[] { "SearchParent/BigType_0" + i + ".optionNumber=" + i,
					"SearchParent/BigType_0" + i + ".onClick=#SetupItemDetailType(SearchParent/BigType_0" + i + ")" }))
				.Concat(Enumerable.Range(1, 12).Select(i => string.Format("SearchParent/SearchList/Grid/SearchItem_{0:00}", i)).SelectMany(x => new[] { x + ":ButtonProperty,ArchTweenButton,BoxCollider2D",
					x + ".optionNumber=" + int.Parse(x.Substring(x.Length - 2)), x + ".onClick=#OnClickSearchItem(" + x + ")" }));
		}

		// The navigator's item dictionary: the slots of a page (and of a preset group), the pages, the item types' buttons
		// and each type's toggles (weapon types, armour slots, foods, others; the first armour, food and other toggle starts
		// on), the dictionary and preset tabs.
		static IEnumerable<string> TargetList(string path)
		{
			// Interleaves the two grids. For each i from 1 to 8 it takes the Dictionary slot, then
			// the Preset slot, both named SearchItem_01 to SearchItem_08 through "{0:00}", and
			// prefixes path. That gives 16 paths. With the navigator's "select" they start
			// select/Dictionary/items/list/grid/SearchItem_01, then
			// select/Preset/list/grid/SearchItem_01, and continue alternating up to 08.
			string[] slots = Enumerable.Range(1, 8).SelectMany(i => new[] { string.Format("Dictionary/items/list/grid/SearchItem_{0:00}", i), string.Format("Preset/list/grid/SearchItem_{0:00}", i) })
				.Select(x => path + "/" + x).ToArray();
			// types ends in a slash and buttons ends in "_0", so appending text completes a path.
			// For example, types + "check_" + "armor/Check_Armor_2" is a toggle's path, and
			// buttons + 3 is path/Dictionary/items/btns_itemType/btnItemType_03. The same
			// btnItemType_01 to 04 appear in the Rows call below, since Rows(buttons + "{0}", 1,
			// 4) formats the same digits.
			string types = path + "/Dictionary/items/check_itemSubType/", buttons = path + "/Dictionary/items/btns_itemType/btnItemType_0";
			// Each check is a category folder and a toggle name separated by '/'. The folder picks
			// the toggle group: weapon 1, armor 2, food 3, miscellany 4. These numbers differ from
			// the 11 to 14 that CraftSearch gives its toggles. The 18 toggles follow the same
			// categories and order as CraftSearch's list, but these names use unpadded indices
			// such as Check_Weapon_1 rather than Weapon_01.
			string[] checks = { "weapon/Check_Weapon_1", "weapon/Check_Weapon_6", "weapon/Check_Weapon_4", "weapon/Check_Weapon_8", "weapon/Check_Weapon_5", "weapon/Check_Weapon_2",
				"weapon/Check_Weapon_7", "weapon/Check_Weapon_12", "armor/Check_Armor_2", "armor/Check_Armor_3", "armor/Check_Armor_1", "armor/Check_Armor_4", "armor/Check_Armor_5",
				"food/Check_Food_6", "food/Check_Food_7", "miscellany/Check_Miscellany_9", "miscellany/Check_Miscellany_14", "miscellany/Check_Miscellany_13" };
			// Each slot gives six entries: its components, a UITexture icon, two labels, four bare
			// state children, its optionNumber and its click. optionNumber is the last two digits
			// minus one, so SearchItem_01 gets 0 and SearchItem_08 gets 7, counting from 0, unlike
			// the craft search. The click puts path before '#'. It calls OnClickPresetItem when
			// the slot's path contains "Preset" and OnClickSearchItem otherwise; the test reads
			// the whole string, so a path holding "Preset" would send every slot to the preset
			// handler. After the slots follow page dots Circle_01 to Circle_09, the toggles, their
			// defaults, onChange and groups, the type buttons, and the tabs.
			return slots.SelectMany(x => new[] { x + ":UIWidget,ButtonProperty,ArchTweenButton,BoxCollider2D", x + "/Tx_Icon:UITexture", x + "/Label_Name " + x + "/Label_Point:UILabel",
				x + "/selected " + x + "/nonMakeable " + x + "/randomDrop " + x + "/unableToUse", x + ".optionNumber=" + (int.Parse(x.Substring(x.Length - 2)) - 1),
				x + ".onClick=" + path + "#" + (x.Contains("Preset") ? "OnClickPresetItem(" : "OnClickSearchItem(") + x + ")" })
				.Concat(new[] { path + "/Dictionary/items/list/pages:UIGrid", Rows(path + "/Dictionary/items/list/pages/Circle_{0:00}", 1, 9) + ":UISprite",
					string.Join(" ", checks.Select(c => types + "check_" + c + "/Collider")) + ":UIToggle", path + "/PageLeft " + path + "/PageRight " + path + "/UnableToUse",
					Rows(buttons + "{0}", 1, 4) + ":UISprite,ButtonProperty,ArchTweenButton,BoxCollider2D" })
				.Concat(new[] { "armor/Check_Armor_2", "food/Check_Food_6", "miscellany/Check_Miscellany_9" }.Select(c => types + "check_" + c + "/Collider.value=True"))
				.Concat(checks.Select(c => types + "check_" + c + "/Collider.onChange=" + path + "#OnClickItemSubType(" + types + "check_" + c + "," + types + "check_" + c + "/Collider.value)"))
				.Concat(checks.Select(c => types + "check_" + c + "/Collider.group=" + (new[] { "weapon", "armor", "food", "miscellany" }.ToList().IndexOf(c.Split('/')[0]) + 1)))
				.Concat(Enumerable.Range(1, 4).SelectMany(i => new[] { buttons + i + ".optionNumber=" + i, buttons + i + ".onClick=" + path + "#OnClickItemType(" + buttons + i + ")" }))
				.Concat(new[] {
					path + "/Btn_Dictionary " + path + "/Btn_Preset " + path + "/Btn_Dictionary/Sprite " + path + "/Btn_Preset/Sprite:UISprite", path + "/Preset/Empty:UILabel",
					path + "/Btn_Dictionary " + path + "/Btn_Preset:ButtonProperty,ArchTweenButton,BoxCollider2D", path + "/Btn_Dictionary.optionText=dictionary", path + "/Btn_Preset.optionText=preset",
					path + "/Btn_Dictionary.onClick=" + path + "#OnClickTypeButton(" + path + "/Btn_Dictionary)", path + "/Btn_Preset.onClick=" + path + "#OnClickTypeButton(" + path + "/Btn_Preset)",
					path + "/Btn_Close:UISprite,ArchTweenButton,BoxCollider2D", path + "/Btn_Close.onClick=" + path + "#OnClckClose",
					path + ".pageLeft=" + path + "/PageLeft", path + ".pageRight=" + path + "/PageRight", path + ".dictionaryButton=" + path + "/Btn_Dictionary", path + ".presetButton=" + path + "/Btn_Preset",
					path + ".dictionarySprite=" + path + "/Btn_Dictionary/Sprite", path + ".presetSprite=" + path + "/Btn_Preset/Sprite", path + ".emptyPreset=" + path + "/Preset/Empty",
					path + ".dictionaryPage=" + path + "/Dictionary", path + ".presetPage=" + path + "/Preset", path + ".unableToUseDesc=" + path + "/UnableToUse",
					Rows(path + "/Preset/Tabs/Tab_{0}", 0, 2) + ":UISprite", Rows(path + "/Preset/Tabs/Tab_{0}/Label", 0, 2) + ":UILabel",
					path + ".groupTabs=" + Rows(path + "/Preset/Tabs/Tab_{0}", 0, 2), path + ".groupNames=" + Rows(path + "/Preset/Tabs/Tab_{0}/Label", 0, 2) });
		}

		/// <summary>
		/// Eight numbers used in two places. Ingame_MiniMap unites them with 1 to 22, and
		/// FieldSkillPanel builds one Lumia area for each of them. Five of them (1, 14, 15, 17 and
		/// 18) lie within 1 to 22, so the union holds 25 distinct numbers. 23, 24 and 26 get
		/// MapField entries but no Island position. This field and Island must stay above
		/// BattlePrefabs: static initializers in one file run in textual order, and BattlePrefabs
		/// reads both while it is built. If moved below, they would still be null at that point and
		/// Union or Select would throw.
		/// </summary>
		static readonly int[] MapFields = { 1, 14, 26, 24, 18, 17, 15, 23 };

		// The minimap draws the whole island: its areas 1 to 22, each at its cell (a row A-F, a column 1-8).
		static readonly string[] Island = { "A1", "A3", "A4", "B2", "B3", "B5", "B6", "B8", "C1", "C2", "C4", "C6", "C7", "D1", "D3", "D5", "E2", "E3", "E5", "E7", "F4", "F8" };

		/// <summary>
		/// Maps a layout name to its entries, relative to the layout's root. An entry that starts
		/// with ':' or '.' has an empty path and applies to the root, and a click value such as
		/// "#OnClickSearch" or "PanelTooltip#OnClickButton" names a method with an optional path
		/// before '#'. Worked values: Island's last cell "F8" puts area 22 at x 8 × 100 = 800 and y
		/// ('A' - 'F') × 100 = -500, so rows run downward. ItemFrameBasic/Btn_03 gets optionNumber
		/// '3' - '1' = 2, and MakeTree's Top_ItemSet ends in 't' so it gets 0. A repeated key makes
		/// the initializer throw ArgumentException.
		/// </summary>
		static readonly Dictionary<string, string[]> BattlePrefabs = new Dictionary<string, string[]>
		{
			{ "BloodEffect", new[] { ":BloodEffect,UIPanel", "Blood:UIWidget" } },
			{ "Basic", new[] { ":Ingame_Basic,UIPanel", "InfoCommand:UIWidget", "InfoCommand/LeftTime/Label_Time InfoCommand/LeftTime/Label_Place InfoCommand/Buttons/Btn_Alive/label:UILabel",
				"InfoCommand/LeftTime/SrirenIcon:UISprite", "InfoCommand/Buttons/Btn_Chat InfoCommand/Buttons/Btn_Alive InfoCommand/Buttons/Emoji/Btn_Emoji InfoCommand/Btn_Team InfoCommand/Btn_Navi:UISprite,ArchTweenButton",
				"SearchCollider:UIWidget,BoxCollider2D", "TeamScore:TeamScore", "TeamScore/Goal TeamScore/Mine TeamScore/Other:UILabel", "TeamScore/MineMark TeamScore/OtherMark:UISprite",
				"TeamScore.goalScore=TeamScore/Goal", "TeamScore.myTeamScore=TeamScore/Mine", "TeamScore.otherTeamScore=TeamScore/Other", "TeamScore.myTeamMark=TeamScore/MineMark", "TeamScore.otherTeamMark=TeamScore/OtherMark",
				"TeamBuff/desc TeamBuff/atk/desc TeamBuff/def/desc TeamDesc/desc:UILabel", "TeamTagSlayer TeamPlayers TreetNavigator",
				"CharacterStatus:UIWidget,TweenAlpha,UIPanel", "CharacterStatus/Container/LevelObject/Label_Level CharacterStatus/Container/StatBox/Label_AtkPoint CharacterStatus/Container/StatBox/Label_DfnPoint:UILabel",
				"CharacterStatus/Container/LevelObject/Label_Level.mText=?",
				"CharacterStatus/Container/ExpObject CharacterStatus/Container/MasteryBox/Obj_MasteryExp:UIProgressBar", "CharacterStatus/Container/MasteryBox/Bg_MasteryType/Spr_MasteryType:UISprite",
				"CharacterStatus/Container/HealthObject CharacterStatus/Container/StaminaObject:UIProgressBar", "CharacterStatus/Container/HealthObject/Label_Point CharacterStatus/Container/StaminaObject/Label_Point:UILabel",
				"CharacterStatus/Container/HealthObject/Health CharacterStatus/Container/StaminaObject/Stamina:UISprite",
				"CharacterStatus/Container/HealthObject/Health.mType=Filled", "CharacterStatus/Container/StaminaObject/Stamina.mType=Filled",
				"CharacterStatus/Container/HealthObject.foregroundWidget=CharacterStatus/Container/HealthObject/Health",
				"CharacterStatus/Container/StaminaObject.foregroundWidget=CharacterStatus/Container/StaminaObject/Stamina",
				"CharacterStatus/Container/HealthObject/HealthResult CharacterStatus/Container/StaminaObject/StaminaResult:UIProgressBar,TweenColor",
				"FieldCommand:UIWidget,TweenAlpha", "FieldCommand/Buttons:UIWidget", "FieldCommand/Buttons/Sprite_Line:UISprite", "FieldCommand/Button_01 FieldCommand/Button_02 FieldCommand/Button_03 FieldCommand/Buttons/Button_Remember FieldCommand/Buttons/Button_Quick:UISprite,ArchTweenButton,BoxCollider2D",
				"FieldCommand/Button_03/Spr_Icon FieldCommand/Buttons/Button_Quick/Sprite_State:UISprite", "FieldCommand/Buttons/Button_Remember/Remember_Count FieldCommand/Buttons/Button_Quick/Label:UILabel",
				"FieldCommand/Button_01/MoveCoolDown:ButtonCoolDownControl", "FieldCommand/Button_01/MoveCoolDown/Cover:UISprite", "FieldCommand/Button_01/MoveCoolDown.buttonCover=FieldCommand/Button_01/MoveCoolDown/Cover",
				".moveButtonCoolDown=FieldCommand/Button_01/MoveCoolDown",
				"CombatCommand:UIWidget,TweenAlpha", Rows("CombatCommand/Button_0{0}", 1, 3) + ":UISprite,ArchTweenButton,BoxCollider2D",
				"CombatCommand/Button_01/Label_Atk CombatCommand/Button_02/Label_Atk CombatCommand/Button_03/Label_RunAway:UILabel", Rows("CombatCommand/Button_0{0}/Spr_Icon", 1, 3) + ":UISprite",
				"Inventory:UIWidget,TweenAlpha,InventoryRotate,BoxCollider2D", Rows("Inventory/InvenScroll/Inven_0{0}", 1, 6) + ":BoxCollider2D", Rows("Inventory/InvenScroll/Inven_0{0}/Tx_Icon", 1, 6) + ":UITexture",
				Rows("Inventory/InvenScroll/Inven_0{0}/Label_Name", 1, 6) + " " + Rows("Inventory/InvenScroll/Inven_0{0}/Label_Point", 1, 6) + ":UILabel",
				Rows("Inventory/InvenScroll/Inven_0{0}/BrokenMark", 1, 6) + " " + Rows("Inventory/InvenSlots/Inven_0{0}/Spr_InvenFull", 1, 6),
				"ActionLog/ActionLog:ActionLogUI", "DebuffMsg:UIWidget", "DebuffMsg/Label:UILabel", "SkillEffect/SkillEffect:Animator,SkillEffectManager", "SkillEffect/SkillEffect/Texture_Character:UITexture",
				// The bag's slots stand a slot's width apart (the bag turns the chosen one to its front), below the buttons and the map's areas.
				"Inventory.localPosition=0,-700,0" }
				.Concat(Enumerable.Range(1, 6).Select(i => "Inventory/InvenScroll/Inven_0" + i + ".localPosition=" + (i - 1) * 100 + ",0,0"))
				.Concat(Mastery("CharacterStatus/Container/MasteryBox/Obj_Rank")).Concat(Skin("ProfileObject/Container/SkinRenderer", "SkinRenderer,BoxCollider2D"))
				.Concat(SkillButton("FieldCommand/Skill")).Concat(SkillButton("FieldCommand/Potential")).Concat(SkillButton("CombatCommand/Skill")).Concat(new[] {
				"SearchCollider:UIEventTrigger", "SearchCollider.onClick=#OnClickSearch", "ProfileObject:UIButton", "ProfileObject.onClick=#OnClickMyInfo", "ProfileObject/Container/SkinRenderer:UIButton", "ProfileObject/Container/SkinRenderer.onClick=#OnClickMyInfo",
				"FieldCommand/Skill/SkillBtn FieldCommand/Potential/PotentialBtn CombatCommand/Skill/SkillBtn:BoxCollider2D", "FieldCommand/Potential/PotentialBtn:UISprite", "FieldCommand/Skill.onClick=#OnUseFieldSkill", "FieldCommand/Potential.onClick=#OnUsePotential", "CombatCommand/Skill.onClick=#OnUseCombatSkill",
				"CombatCommand/Button_01.onClick=#OnClickAttack1", "CombatCommand/Button_02:UIButtonMessage", "CombatCommand/Button_02.target=", "CombatCommand/Button_02.functionName=OnClickAttack2",
				"CombatCommand/Button_03.onClick=#OnClickRunAway", Rows("Inventory/InvenScroll/Inven_0{0}", 1, 6) + ":UIButtonMessage" }
				.Concat(Enumerable.Range(1, 6).SelectMany(i => new[] { "Inventory/InvenScroll/Inven_0" + i + ".target=", "Inventory/InvenScroll/Inven_0" + i + ".functionName=OnClickHaveItem" }))).ToArray() },
			{ "PopUp", new[] { ":PopUpControl,FadeControl,UIPanel", "Title Sprite_Error Btn_Left Btn_Right", "Title/Label_Title Label_Desc Btn_Left/Label Btn_Right/Label:UILabel", "Input:UIInput",
				"Input/Label:UILabel", "Input.label=Input/Label", "Reward/Sprite_Icon Price/Sprite_Icon:UISprite", "Reward/Label Price/Label:UILabel" } },
			{ "CastingUI", new[] { ":CastingUI,UIWidget,TweenAlpha", "Label_Title Label_Time:UILabel", "Sprite_Icon ProgressCircle MaskPanel/Potential_Sprite:UISprite", "Texture_Icon:UITexture", "collider" } },
			{ "EffectManager", new[] { ":EffectManager,UIPanel", "HighDepth:UIPanel", "HighDepth/Effect_Kill HighDepth/Effect_Assist:Animator", "HighDepth/Effect_Kill/KillCount/1 HighDepth/Effect_Kill/KillCount/10:UISprite",
				"HighDepth/Exhaust! HighDepth/StatTwinkle HighDepth/Rest_HP! HighDepth/Rest_ST!", "HighDepth/LevelUp!:UISprite,UISpriteAnimation", "HighDepth/FindItem:FindItemEffect", "HighDepth/FindItem/rare HighDepth/FindItem/epic HighDepth/FindItem/legend:ParticleSystem",
				"HighDepth/StatAtkArrow HighDepth/StatDfnArrow:UISpriteAnimation", "Battle_Apear:UILabel", "Battle_Apear_BG Battle_Hit!:UISprite", "Trap/Attack_Trap!", "ExpCoin:ExpEffect",
				"Eat/Eat_HP Eat/Eat_ST:ParticleSystem", "Particles:ParticleScaleManager", ".HighDepthTransform=HighDepth", ".particle_trans=Particles",
				"Particles/Gun Particles/Bow Particles/Hand Particles/Blunt Particles/Cut Particles/Throw Particles/Stab:ParticleSystem", "Particles.eff_gun=Particles/Gun", "Particles.eff_bow=Particles/Bow",
				"Particles.eff_hand=Particles/Hand", "Particles.eff_blunt=Particles/Blunt", "Particles.eff_cut=Particles/Cut", "Particles.eff_throw=Particles/Throw", "Particles.eff_stab=Particles/Stab",
				"RestrictionAlert:RestrictionAlertControl", "RestrictionAlert/BG:UISprite", "RestrictionAlert/Label_Desc!:UILabel", "Siren!", ".restrictionAlert=RestrictionAlert", ".sirenObject=Siren",
				"Mono:Ingame_Monologue", "Mono/Monologue!:UISprite,TweenAlpha", "Mono/Monologue/Label_Monologue_Title Mono/Monologue/Label_Monologue_Sub:UILabel", ".mono=Mono" } },
			{ "MainCollider", new[] { ":Ingame_MainCollider,BoxCollider2D,UIButton", ".onClick=#OnClickCloseCollider" } },
			{ "HackObject", new[] { ":IngameUIManager", "PanelHacking!:PanelHacking,UIPanel", "PanelHacking/ProgressBar:UIProgressBar", "PanelHacking/ProgressBar/Foreground:UISprite",
				"PanelHacking/ProgressBar.foregroundWidget=PanelHacking/ProgressBar/Foreground", "PanelHacking/Label_Count:UILabel", "PanelHacking/WarningFrame:UISprite,TweenAlpha",
				"PanelHacking.progressBar=PanelHacking/ProgressBar", "PanelHacking.labelCount=PanelHacking/Label_Count", "PanelHacking.barWarningFrame=PanelHacking/WarningFrame",
				"PanelSkillCasting!:PanelSkillCasting,UIPanel", "PanelSkillCasting/ProgressBar:UIProgressBar", "PanelSkillCasting/Label:UILabel", "PanelSkillCasting/Icon:UISprite",
				"PanelSkillCasting.progressBar=PanelSkillCasting/ProgressBar", "PanelSkillCasting.label=PanelSkillCasting/Label", "PanelSkillCasting.icon=PanelSkillCasting/Icon",
				"PanelReviveGage!:PanelReviveGage,UIPanel", "PanelReviveGage/ProgressBar:UIProgressBar", "PanelReviveGage/Label:UILabel", "PanelReviveGage/Icon:UITexture",
				"PanelReviveGage.progressBar=PanelReviveGage/ProgressBar", "PanelReviveGage.label=PanelReviveGage/Label", "PanelReviveGage.icon=PanelReviveGage/Icon",
				"PanelTooltip!:PanelTooltip,UIPanel", "PanelTooltip/Tooltip/Label_Desc:UILabel", "PanelTooltip/Tooltip/Button:UIButton", "PanelTooltip/Tooltip/Button.onClick=PanelTooltip#OnClickButton", "PanelTooltip/Tooltip/Arrow:UpDownEffect",
				"PanelTooltip.tooltip=PanelTooltip/Tooltip", "PanelTooltip.desc=PanelTooltip/Tooltip/Label_Desc", "PanelTooltip.button=PanelTooltip/Tooltip/Button", "PanelTooltip.arrow=PanelTooltip/Tooltip/Arrow",
				"Reconnect!:IngameReconnectUIControl", "Reconnect/Label_Time:UILabel", "Reconnect.progressTimeLabel=Reconnect/Label_Time", "WifiQuality!",
				".ingameReconnectUIControl=Reconnect", ".ingameWifiQualityCheck=WifiQuality", ".panelSkillCasting=PanelSkillCasting", ".panelReviveGage=PanelReviveGage",
				".panelHacking=PanelHacking", ".panelTooltip=PanelTooltip" } },
			{ "Ingame_ItemPopup", new[] { ":Ingame_ItemPopup,UIPanel", ".mAlpha=0", ".isInitialized=true", "ItemFrameBasic/emptyMark", "Spr_Shade:UISprite", "Label_Title ItemFrameBasic/Label_Name ItemFrameBasic/Label_Type:UILabel",
				"ItemFrameBasic/Tx_ItemIcon:UITexture", "VeteranAlertPopup:Item_VeteranAlertPopup", "VeteranAlertPopup/TopLabel VeteranAlertPopup/BottomLabel:UILabel", "VeteranAlertPopup/Alert_BG_Panel/Alert_BG",
				"VeteranAlertPopup/Btn_Apply VeteranAlertPopup/Btn_Cancel:UISprite,ArchTweenButton,BoxCollider2D", "VeteranAlertPopup/Btn_Apply.onClick=VeteranAlertPopup#OnClickApply",
				"VeteranAlertPopup/Btn_Cancel.onClick=VeteranAlertPopup#OnClickCancle",
				"ItemFrameBasic/Btn_SkillInfo:UISprite", "ItemFrameBasic/Label_SkillDesc:ItempopupSkillTooptip", "ItemFrameBasic/Label_SkillDesc/Background ItemFrameBasic/Label_SkillDesc/Dummy:UISprite",
				"ItemFrameBasic/Label_SkillDesc/Area_12:UIWidget", "ItemFrameBasic/Label_SkillDesc/Area_12/Name ItemFrameBasic/Label_SkillDesc/Area_12/Condition ItemFrameBasic/Label_SkillDesc/Desc ItemFrameBasic/Label_SkillDesc/Desc_Affecting:UILabel",
				Rows("ItemFrameBasic/Btn_{0:00}", 1, 4) + " Btn_Close:UISprite,ArchTweenButton,BoxCollider2D", Rows("ItemFrameBasic/Btn_{0:00}/Label", 1, 4) + ":UILabel",
				Rows("ItemFrameBasic/Btn_{0:00}", 1, 4) + ":ButtonProperty",
				"ItemFrameBasic/MakeItemList:UIPanel,UIScrollView", "ItemFrameBasic/MakeItemList/Container:UIGrid", "ItemFrameBasic/Label_MakeItemList:UILabel",
				Rows("ItemFrameBasic/MakeItemList/Container/MakeItem_{0}/Icon", 0, 4) + ":UITexture", Rows("ItemFrameBasic/MakeItemList/Container/MakeItem_{0}/Name", 0, 4) + " " + Rows("ItemFrameBasic/MakeItemList/Container/MakeItem_{0}/Point", 0, 4) + ":UILabel",
				Rows("ItemFrameBasic/MakeItemList/Container/MakeItem_{0}/Background", 0, 4) + ":UISprite", Rows("ItemFrameBasic/MakeItemList/Container/MakeItem_{0}/Background/Focus", 0, 4),
				".makeItem=" + Rows("ItemFrameBasic/MakeItemList/Container/MakeItem_{0}", 0, 4),
				Rows("ItemFrame_0{0}", 1, 3) + ":FindedItemFrame,UISprite", Rows("ItemFrame_0{0}/Info/Tx_Icon", 1, 3) + ":UITexture",
				Rows("ItemFrame_0{0}/Info/Label_Name", 1, 3) + " " + Rows("ItemFrame_0{0}/Info/Label_Desc", 1, 3) + " " + Rows("ItemFrame_0{0}/Info/Label_Type", 1, 3) + " " + Rows("ItemFrame_0{0}/Info/Label_Point", 1, 3) + ":UILabel",
				Rows("ItemFrame_0{0}/Info/Btn_Get", 1, 3) + ":BoxCollider2D", Rows("ItemFrame_0{0}/Empty", 1, 3), Rows("ItemFrame_0{0} ItemFrame_0{0}/Info/Btn_Get", 1, 3) + ":UIButton,ButtonProperty" }
				.Concat(Enumerable.Range(1, 3).Select(i => "ItemFrame_0" + i).SelectMany(f => Options(f + "/").Concat(new[] { f + ".ParentSpr=" + f, f + ".ItemIcon=" + f + "/Info/Tx_Icon",
					f + ".ItemName=" + f + "/Info/Label_Name", f + ".ItemDesc=" + f + "/Info/Label_Desc", f + ".GetItemType=" + f + "/Info/Label_Type",
					f + ".GetItemPoint=" + f + "/Info/Label_Point", f + ".BtnGetItem=" + f + "/Info/Btn_Get", f + ".infoObject=" + f + "/Info",
					f + ".sprEmpty=" + f + "/Empty", f + ".optionObjects=" + f + "/Option_0 " + f + "/Option_1", f + ".optionNumber=" + f[f.Length - 1], f + ".onClick=#OnClickFocusItem(" + f + ")",
					f + "/Info/Btn_Get.optionNumber=" + f[f.Length - 1], f + "/Info/Btn_Get.onClick=#OnClickGetFocusItem(" + f + "/Info/Btn_Get)" })))
				.Concat(Options("ItemFrameBasic/")).Concat(new[] { ".FindedItemInfoObj=ItemFrame_01 ItemFrame_02 ItemFrame_03", ".itemPopup_Options=ItemFrameBasic/Option_0 ItemFrameBasic/Option_1" }).Concat(PropertyItems("ItemFrameBasic/Properties", 2))
				.Concat(Enumerable.Range(1, 4).Select(i => "ItemFrameBasic/Btn_0" + i).SelectMany(b => new[] { b + ".optionNumber=" + (b[b.Length - 1] - '1'), b + ".onClick=#OnClickExcute(" + b + ")" })).ToArray() },
			{ "Ingame_CharInfo", new[] { ":Ingame_CharInfo,UIPanel", "Label_Title:UILabel",
				string.Join(" ", new[] { "Spr_NameBox/Label_UserName", "Spr_NameBox/Label_UserLevel", "StatusInfo/Label_ValueAtk", "StatusInfo/Label_ValueDfn", "StatusInfo/Label_ValueStance",
					"SkillInfo/Obj_Familiarity/Label_Veteran", "SkillInfo/Obj_MasteryRank/Spr_CurrentRank/Pn_Scroll/Label_Effect", "SkillInfo/Obj_MasteryRank/Spr_NextRank/Pn_Scroll/Label_Effect" }.Select(l => "Info/" + l)) + ":UILabel",
				"Info:UIPanel", "Info/StatusInfo/Spr_IconStance Info/SkillInfo/Obj_Familiarity/Spr_FamiliarityType:UISprite", "Info/SkillInfo/Obj_Familiarity/Obj_ExpProgress:UIProgressBar",
				"Info/SkillInfo/Obj_Familiarity:UIButton,BoxCollider2D", "Info/SkillInfo/Obj_Familiarity.onClick=#OnClickVeteranTooltip",
				Rows("Info/SkillInfo/Tooltip_Veteran/Mastery/Label_TypeStat_0{0}", 1, 7) + ":UILabel", Rows("Info/SkillInfo/Tooltip_Veteran/Mastery/Label_Type_0{0}", 1, 7) + ":UILabel,Host.TextKey",
				"Info/AbilityInfo:Ingame_CharInfo_Stat", "Info/AbilityInfo/Scroll:UIPanel,UIScrollView", "Info/AbilityInfo/Scroll.movement=Vertical", "Info/AbilityInfo/Scroll/Wrap:UIWrapContent",
				"Info/AbilityInfo/Scroll/Wrap.cullContent=false", "Info/AbilityInfo/Scroll/Wrap.hideInactive=true",
				"Info/AbilityInfo.scrollView=Info/AbilityInfo/Scroll", "Info/AbilityInfo.wrapContent=Info/AbilityInfo/Scroll/Wrap",
				Rows("Info/Equip_{0}/Tx_Icon", 1, 6) + ":UITexture", Rows("Info/Equip_{0}/Label_Name", 1, 6) + " " + Rows("Info/Equip_{0}/Label_Script", 1, 6) + ":UILabel",
				string.Join(" ", Enumerable.Range(1, 6).SelectMany(i => new[] { "Spr_Broken", "Spr_Button", "Spr_IconStat", "Spr_IconEmpty", "Label_NameEmpty" }.Select(c => "Info/Equip_" + i + "/" + c))),
				Rows("Info/Equip_{0}", 1, 6) + ":CharInfoEquipItem,ArchTweenButton,ButtonProperty,BoxCollider2D",
				"Info/Research/Sprite_ResearchAchievement " + Rows("Info/Research/Achievement_0{0}/Sprite_Icon", 1, 3) + " Info/Research/Info/Sprite_Bg:UISprite", Rows("Info/Research/Achievement_0{0}", 1, 3) + ":ArchTweenButton",
				"Info/Research/Info/ContentsLabel Info/Research/Info/TitleLabel:UILabel", "Info/Research:Ingame_CharInfo_Research",
				"Btn_GiveUp:UISprite,ArchTweenButton", "Btn_BlockTooltip", ".giveupButton=Btn_GiveUp", ".blockTooltipButton=Btn_BlockTooltip", "Btn_GiveUp.onClick=#OnClickGiveUp" }
				.Concat(Skin("SkinRenderer")).Concat(Mastery("Info/SkillInfo/Obj_MasteryRank/Spr_CurrentRank/Obj_RankMark")).Concat(Mastery("Info/SkillInfo/Obj_MasteryRank/Spr_NextRank/Obj_RankMark"))
				.Concat(Enumerable.Range(0, 3).SelectMany(i => new[] { "Info/AbilityInfo/Scroll/Wrap/Stat_" + i + ":Item_PropertyItem", "Info/AbilityInfo/Scroll/Wrap/Stat_" + i + "/Label_Name Info/AbilityInfo/Scroll/Wrap/Stat_" + i + "/Label_Value:UILabel",
					"Info/AbilityInfo/Scroll/Wrap/Stat_" + i + ".prop_nameLabel=Info/AbilityInfo/Scroll/Wrap/Stat_" + i + "/Label_Name", "Info/AbilityInfo/Scroll/Wrap/Stat_" + i + ".valueLabel=Info/AbilityInfo/Scroll/Wrap/Stat_" + i + "/Label_Value" }))
				.Concat(new[] { "Info/AbilityInfo.items=" + Rows("Info/AbilityInfo/Scroll/Wrap/Stat_{0}", 0, 2) })
				.Concat(Enumerable.Range(1, 6).SelectMany(i => new[] { "Info/Equip_" + i + ".optionNumber=" + i, "Info/Equip_" + i + ".onClick=#OnClickEquipedItem(Info/Equip_" + i + ")" }))
				.Concat(System.Enum.GetNames(typeof(BlackSurvival.Model.WeaponType_GameObject_Index)).Select((t, i) => "Info/SkillInfo/Tooltip_Veteran/Mastery/Label_Type_0" + (i + 1) + ".key=WeaponType/Name/" + t)).ToArray() },
			{ "Ingame_MakeItem", new[] { ":Ingame_MakeItem,UIPanel", "TitleLabel:UILabel", "MakeParent SearchParent:UIWidget,TweenAlpha", Rows("SearchParent/BigType_0{0}", 1, 4) + ":UISprite",
				"SearchParent/Check_Weapon SearchParent/Check_Armor SearchParent/Check_Food SearchParent/Check_Miscellany", "SearchParent/SearchList/Grid:UIGrid",
				Rows("SearchParent/SearchList/Grid/SearchItem_{0:00}/Tx_Icon", 1, 12) + ":UITexture", Rows("SearchParent/SearchList/Grid/SearchItem_{0:00}/Label_Name", 1, 12) + " " + Rows("SearchParent/SearchList/Grid/SearchItem_{0:00}/Label_Point", 1, 12) + ":UILabel",
				Rows("SearchParent/SearchList/Pages/Circle_{0:00}", 1, 6) + ":UISprite", "MakeParent/Return:UISprite,BoxCollider2D",
				string.Join(" ", new[] { "CurrentItem/Name/Label_Name", "CurrentItem/Name/Label_Point", "CurrentItem/Name/Label_Compare", "CurrentItem/ItemDesc/Label_Item", "CurrentItem/AbilityDesc/Label_Ability",
					"CurrentItem/Btn_Target/Label_Target", "CurrentItem/loadingCapacity", "HighRank_Label", "DropInfo/Label_Drop", "DropInfo/Label_Detail", "DropInfo/Place_1/Label_Place",
					"DropInfo/Place_1/Label_Count", "DropInfo/Place_2/Label_Place", "DropInfo/Place_2/Label_Count" }.Select(l => "MakeParent/" + l)) + ":UILabel",
				"MakeParent/CurrentItem/AbilityIcon MakeParent/CurrentItem/Btn_Target:UISprite", "MakeParent/CurrentItem/ItemSet/Tx_Icon:UITexture", "MakeParent/CurrentItem/Btn_Make:UISprite,ArchTweenButton,BoxCollider2D",
				"MakeParent/CurrentItem/Btn_Request", ".requestButton=MakeParent/CurrentItem/Btn_Request", "MakeParent/DropInfo/Place_1/Btn_Move MakeParent/DropInfo/Place_2/Btn_Move:UISprite,BoxCollider2D",
				string.Join(" ", new[] { "Top_ItemSet", "Middle_ItemSet_1", "Middle_ItemSet_2", "Bottom_ItemSet_1", "Bottom_ItemSet_2", "Bottom_ItemSet_3", "Bottom_ItemSet_4" }.Select(s => "MakeParent/MakeTree/" + s + "/Tx_Icon")) + ":UITexture",
				string.Join(" ", new[] { "Top_ItemSet", "Middle_ItemSet_1", "Middle_ItemSet_2", "Bottom_ItemSet_1", "Bottom_ItemSet_2", "Bottom_ItemSet_3", "Bottom_ItemSet_4" }.SelectMany(s => new[] { "Label_Name", "Label_Point" }.Select(l => "MakeParent/MakeTree/" + s + "/" + l))) + ":UILabel",
				string.Join(" ", new[] { "Top_ItemSet", "Middle_ItemSet_1", "Middle_ItemSet_2", "Bottom_ItemSet_1", "Bottom_ItemSet_2", "Bottom_ItemSet_3", "Bottom_ItemSet_4" }.Select(s => "MakeParent/MakeTree/" + s + "/Spr_BG")) + ":UISprite",
				string.Join(" ", new[] { "Top_ItemSet", "Middle_ItemSet_1", "Middle_ItemSet_2", "Bottom_ItemSet_1", "Bottom_ItemSet_2", "Bottom_ItemSet_3", "Bottom_ItemSet_4" }.SelectMany(s => new[] { "Spr_Focus", "Spr_Have" }.Select(l => "MakeParent/MakeTree/" + s + "/" + l))),
				"MakeParent/MakeTree/LineSet/Top/Line_Top MakeParent/MakeTree/LineSet/Top/Line_Left MakeParent/MakeTree/LineSet/Top/Line_Right:UISprite",
				string.Join(" ", new[] { "Left", "Right" }.SelectMany(s => new[] { "Line_Top", "Line_LeftMid", "Line_LeftBot", "Line_RightMid", "Line_RightBot" }.Select(l => "MakeParent/MakeTree/LineSet/" + s + "/" + l))) + ":UISprite",
				"MakeParent/MakeTree/Label_NoMake MakeParent/Label_NoHighRank " + Rows("MakeParent/MakeTree/More/More_0{0}", 1, 4), "MakeParent/HighRank:UIPanel,UIScrollView", "MakeParent/HighRank/Grid:UIWrapContent",
				Rows("MakeParent/HighRank/Grid/HighRankItem_{0}/Tx_Icon", 1, 6) + ":UITexture", Rows("MakeParent/HighRank/Grid/HighRankItem_{0}/Label_Name", 1, 6) + " " + Rows("MakeParent/HighRank/Grid/HighRankItem_{0}/Label_Point", 1, 6) + ":UILabel",
				Rows("MakeParent/HighRank/Grid/HighRankItem_{0}/Spr_BG", 1, 6) + " " + Rows("MakeParent/HighRank/Grid/HighRankItem_{0}/Spr_BG/focus", 1, 6) + ":UISprite", Rows("MakeParent/HighRank/Grid/HighRankItem_{0}", 1, 6) + ":ButtonProperty,ArchTweenButton,BoxCollider2D",
				"MakeParent/CurrentItem/Btn_Make.onClick=#OnClickMakeSelectItem", "MakeParent/Return:ArchTweenButton", "MakeParent/Return.onClick=#OnClickBeforeItem" }
				.Concat(Enumerable.Range(1, 6).SelectMany(i => new[] { "MakeParent/HighRank/Grid/HighRankItem_" + i + ".optionNumber=" + (i - 1),
					"MakeParent/HighRank/Grid/HighRankItem_" + i + ".onClick=#OnClickHighRankItem(MakeParent/HighRank/Grid/HighRankItem_" + i + ")" }))
				.Concat(new[] { "Top_ItemSet", "Middle_ItemSet_1", "Middle_ItemSet_2", "Bottom_ItemSet_1", "Bottom_ItemSet_2", "Bottom_ItemSet_3", "Bottom_ItemSet_4" }.Select(x => "MakeParent/MakeTree/" + x)
					.SelectMany(x => new[] { x + ":ButtonProperty,ArchTweenButton,BoxCollider2D", x + ".optionText=" + x.Split('/').Last().Split('_')[0], x + ".optionNumber=" + (x.Last() == 't' ? "0" : x.Last().ToString()),
					x + ".onClick=#OnClickTreeItem(" + x + ")" })).Concat(PropertyItems("MakeParent/CurrentItem/Properties", 2)).Concat(CraftSearch()).ToArray() },
			{ "Ingame_TreeNavigator", new[] { ":Ingame_TreeNavigator", "panel:UIPanel", "target/btn_select target/btn_select/btn_select_bg:UISprite", "TargetDesc:NavigatorTargetDesc", "TargetDesc/Label:UILabel", "TargetDesc.desc=TargetDesc/Label",
				"ListPanel:NavigatorTreeListPanel", "ListPanel/Arrow:UISprite,UIButton,BoxCollider2D", "ListPanel/Arrow.onClick=ListPanel#OnClickFoldButton", "ListPanel/List/Entries:NavigatorTreeEntries", "ListPanel/List/Entries/Background:UISprite", "ListPanel/List/Entries/Start",
				"ListPanel/List/Entries/Scroll:UIPanel,UIScrollView", "ListPanel/List/Entries/ScrollBar:UIScrollBar", "ListPanel/List/Entries/Scroll.verticalScrollBar=ListPanel/List/Entries/ScrollBar", "Prefabs!/Entry:NavigatorTreeEntry,UIWidget", "Prefabs/Entry/Desc:UILabel", "Prefabs/Entry/Icon:UISprite",
				"Prefabs/Entry/IconBg", "Prefabs/Entry.desc=Prefabs/Entry/Desc", "Prefabs/Entry.icon=Prefabs/Entry/Icon", "Prefabs/Entry.iconBg=Prefabs/Entry/IconBg",
				"ListPanel/List/Entries.prefabNaviMateiral=Prefabs/Entry", "ListPanel/List/Entries.background=ListPanel/List/Entries/Background", "ListPanel/List/Entries.startingPosition=ListPanel/List/Entries/Start",
				"ListPanel/List/Entries.scrollView=ListPanel/List/Entries/Scroll", "ListPanel/List/Entries.scrollbar=ListPanel/List/Entries/ScrollBar", "ListPanel/List/Entries.scrollPanel=ListPanel/List/Entries/Scroll",
				"ListPanel.materialList=ListPanel/List/Entries", "ListPanel.listObject=ListPanel/List", "ListPanel.arrow=ListPanel/Arrow",
				"select!:NavigatorTargetList", ".targetDesc=TargetDesc", ".targetSelectList=select", ".listPanel=ListPanel",
				"target/btn_select:ArchTweenButton,BoxCollider2D", "target/btn_select.onClick=#OnOpenMaterialList" }.Concat(TargetList("select")).ToArray() },
			{ "MiniMapDesc", new[] { ":MiniMapDesc", "Label_Restriction Label_Reopen:UILabel" } },
			{ "Ingame_MiniMap", new[] { ":Ingame_MiniMap,UIPanel", "Map" }.Concat(MapFields.Union(Enumerable.Range(1, Island.Length)).SelectMany(f => MapField("Map/" + f)))
				.Concat(Island.Select((cell, i) => "Map/" + (i + 1) + ".localPosition=" + (cell[1] - '0') * 100 + "," + ('A' - cell[0]) * 100 + ",0")).ToArray() },
			{ "MoveMapEffect", new[] { ":MoveMapEffect,UIPanel", "SpriteLeft SpriteRight SpriteMain:UISprite", "SpriteFade:UISprite,TweenAlpha", "BlankCollider" } },
			{ "BackGroundMap", new[] { ":BackGroundMapEffect,Animator", "Background:UITexture" } },
			{ "SearchManager", new[] { ":SearchManager", "TouchCollider PreventiveCollider", ".touchCollider=TouchCollider", ".preventiveCollider=PreventiveCollider" } },
			{ "Ingame_Choices", new[] { ":Ingame_Choices,UIPanel", Rows("Select_0{0}", 1, 3) + ":UISprite,BoxCollider2D,UIButton,ButtonProperty", Rows("Select_0{0}/Label_Name", 1, 3) + ":UILabel" }
				.Concat(Enumerable.Range(1, 3).SelectMany(i => new[] { "Select_0" + i + ".optionNumber=" + i, "Select_0" + i + ".onClick=#SelectQuestion(Select_0" + i + ")" })).ToArray() },
			{ "Hacking_Camera_Obj", new[] { ":Animator,CheckHackStatus", "Hacking:Animator", ".clipEvents=CheckDead@2 PasscodeEnter@4" } },
			{ "Ingame_Corpse", new[] { ":Ingame_Corpse,UIPanel", "Label_Title Label_Name:UILabel", "Tx_Corpse:UITexture", "Tx_Corpse.material=Sprites/Default", "btn_Get:UIButton", "btn_Get.onClick=#GetSelectedItem", "Btn_Memory", "Arrow:UpDownEffect",
				".buttonGet=btn_Get", ".buttonMemory=Btn_Memory", ".buttonArrowEffect=Arrow", Rows("ItemParent/Inven_{0:00}", 1, 12) + ":CorpseInvenItem,UIWidget" }
				.Concat(Enumerable.Range(1, 12).Select(i => string.Format("ItemParent/Inven_{0:00}", i)).SelectMany(s => new[] { s + "/Tx_Item:UITexture", s + "/Label_Name " + s + "/Label_Point:UILabel",
					s + "/BG:UISprite", s + "/BrokenMark " + s + "/Label_None", s + ".InvenItemWidget=" + s, s + ".InvenItemIcon=" + s + "/Tx_Item", s + ".InvenItemName=" + s + "/Label_Name",
					s + ".InvenItemPoint=" + s + "/Label_Point", s + ".MainBG=" + s + "/BG", s + ".brokenMark=" + s + "/BrokenMark", s + ".LabelNone=" + s + "/Label_None",
					s + ":UIButton,ButtonProperty", s + ".optionNumber=" + (int.Parse(s.Substring(s.Length - 2)) - 1), s + ".onClick=#OnClickHaveItem(" + s + ")" })).ToArray() },
			{ "Ingame_Rest", new[] { ":Ingame_Rest,UIPanel", "TitleLabel Box_01/Label Box_02/Label Box_03/Label:UILabel", "Box_01 Box_02 Box_03:UISprite", "Btn_01 Btn_02 Btn_03:UISprite,ArchTweenButton,ButtonProperty,BoxCollider2D" }
				.Concat(Enumerable.Range(1, 3).SelectMany(i => new[] { "Btn_0" + i + ".optionNumber=" + i, "Btn_0" + i + ".onClick=#OnClickStartRest(Btn_0" + i + ")" })).ToArray() },
			{ "Ingame_RememberBox", new[] { ":Ingame_RememberBox,UIPanel", Rows("Remember_Box_Grid/Box_0{0}/Empty", 1, 4) + " " + Rows("Remember_Box_Grid/Box_0{0}/BrokenMark", 1, 4),
				Rows("Remember_Box_Grid/Box_0{0}/Tx_Item", 1, 4) + ":UITexture", Rows("Remember_Box_Grid/Box_0{0}/Label_Name", 1, 4) + " " + Rows("Remember_Box_Grid/Box_0{0}/Label_Point", 1, 4) + ":UILabel",
				Rows("Remember_Box_Grid/Box_0{0}/BG", 1, 4) + ":BoxCollider2D,UIButton,ButtonProperty" }
				.Concat(Enumerable.Range(1, 4).SelectMany(i => new[] { "Remember_Box_Grid/Box_0" + i + "/BG.optionNumber=" + (i - 1),
					"Remember_Box_Grid/Box_0" + i + "/BG.onClick=#OnClickRememberItem(Remember_Box_Grid/Box_0" + i + "/BG)" })).ToArray() },
			{ "Ingame_Chat", new[] { ":ChattingManager,UIPanel", "Panel_Chat:UIPanel,UIScrollView", "Panel_Chat/WrapContent:UITable", "Panel_Chat/Dummy:UIWidget", "Label_Input:UILabel,UIInput,BoxCollider2D", "Label_Input.onSubmit=#SendChatMessage(Label_Input.value)",
				Rows("Panel_Chat/WrapContent/ChatLog%20({0})", 0, 19) + ":ChatLog,UISprite,TweenAlpha", Rows("Panel_Chat/WrapContent/ChatLog%20({0})/Label", 0, 19) + " " + Rows("Panel_Chat/WrapContent/ChatLog%20({0})/Macro", 0, 19) + ":UILabel",
				Rows("Panel_Chat/WrapContent/ChatLog%20({0})/Macro/Sprite", 0, 19) + ":UISprite" } },
			{ "Ingame_AliveList", new[] { ":Ingame_AliveList,UIPanel", "ListScroll:UIPanel,UIScrollView", "ListScroll/Grid:UIGrid", "Btn_Reconnoiter:UISprite,ArchTweenButton", "Btn_Reconnoiter/Label:UILabel", "Btn_Reconnoiter.onClick=#OnClickReconnoiter",
				"bg_top/team/myTeamScore bg_top/team/otherTeamScore bg_top/classic/aliveCount:UILabel" }
				.Concat(Enumerable.Range(1, 10).SelectMany(i => PlayerRow(string.Format("ListScroll/Grid/UserListInfo_{0:00}", i), "AliveListItem"))).ToArray() },
			{ "FieldSkillPanel", new[] { ":FieldSkillPanel,UIPanel", "Robot!:RobotSubPanel", "Minimap:FieldSkillPanelMinimap", "Minimap/MapAll/Seoul", "Minimap/Anchor", "Minimap/SelectIcon:UISprite",
				"Minimap.robotSubPanel=Robot", "Minimap.anchor=Minimap/Anchor", "Minimap.selectIcon=Minimap/SelectIcon", "Robot.minimap=Minimap", "Robot/Items:UIPanel,UIScrollView", "Robot.scrollView=Robot/Items",
				"Robot/Btn_Confirm:UISprite,ArchTweenButton", "Robot/Btn_Confirm/Label:UILabel", "Robot.confirmButton=Robot/Btn_Confirm", "Robot/Btn_Confirm.onClick=Robot#OnActivate",
				"CallOfCadmus!:CallOfCadmusSubPanel", "Label_Title:UILabel", "Tooltip:UISprite,ArchTooltip", ".robotSubPanel=Robot", ".callOfCadmusSubPanel=CallOfCadmus", ".titleLabel=Label_Title", ".spriteToolTip=Tooltip" }
				.Concat(MapFields.SelectMany(f => new[] { "Minimap/MapAll/Lumia/" + f + ":UISprite,ArchTweenButton,PolygonCollider2D,ButtonProperty", "Minimap/MapAll/Lumia/" + f + ".optionNumber=" + f,
					"Minimap/MapAll/Lumia/" + f + "/Nameback:UISprite", "Minimap/MapAll/Lumia/" + f + "/Nameback/Label_MapName:UILabel", "Minimap/MapAll/Lumia/" + f + "/Spr_Warning:UISprite",
					"Minimap/MapAll/Lumia/" + f + "/Spr_Warning/Sprite:UISprite", "Minimap/MapAll/Lumia/" + f + "/Spr_Warning/Spr_WarningIcon", "Minimap/MapAll/Lumia/" + f + "/Spr_Ban",
					"Minimap/MapAll/Lumia/" + f + ":FieldSkillPanelField", "Minimap/MapAll/Lumia/" + f + ".onClick=Minimap#SelectMap(Minimap/MapAll/Lumia/" + f + ")" }))
				.Concat(Enumerable.Range(0, 3).SelectMany(i => new[] { "Robot/Items/Item_" + i + "!:RobotSubPanelItem,UISprite,ArchTweenButton", "Robot/Items/Item_" + i + "/Icon:UITexture",
					"Robot/Items/Item_" + i + "/Name Robot/Items/Item_" + i + "/Point:UILabel", "Robot/Items/Item_" + i + "/Selected", "Robot/Items/Item_" + i + ".itemButton=Robot/Items/Item_" + i,
					"Robot/Items/Item_" + i + ".tex=Robot/Items/Item_" + i + "/Icon", "Robot/Items/Item_" + i + ".itemName=Robot/Items/Item_" + i + "/Name",
					"Robot/Items/Item_" + i + ".itemPoint=Robot/Items/Item_" + i + "/Point", "Robot/Items/Item_" + i + ".selected=Robot/Items/Item_" + i + "/Selected" }))
				.Concat(new[] { "Robot.items=" + Rows("Robot/Items/Item_{0}", 0, 2) })
				.Concat(Enumerable.Range(0, 3).Select(i => "CallOfCadmus/Items/Item_" + i).SelectMany(x => new[] { x + "!:CallOfCadmusSubPanelItem", x + "/Icon:UITexture", x + "/SkillInfo!",
					x + "/Name " + x + "/Veteran " + x + "/Info " + x + "/Condition " + x + "/SkillInfo/Label:UILabel", x + "/SkillIcon:UISprite", x + "/Btn_Select:UISprite,ArchTweenButton",
					x + "/Btn_Select.onClick=" + x + "#OnClickSelectButton", x + ".itemTexture=" + x + "/Icon", x + ".itemNameLable=" + x + "/Name", x + ".itemVeteranLable=" + x + "/Veteran",
					x + ".itemInfoLabel=" + x + "/Info", x + ".itemConditionLabel=" + x + "/Condition", x + ".skillIconSprite=" + x + "/SkillIcon", x + ".skillInfoPanel=" + x + "/SkillInfo",
					x + ".skillInfoLabel=" + x + "/SkillInfo/Label", x + ".selectButton=" + x + "/Btn_Select" }))
				.Concat(new[] { "CallOfCadmus.items=" + Rows("CallOfCadmus/Items/Item_{0}", 0, 2) }).ToArray() },
			{ "DamageEffect", new[] { ":DamageEffect" }.Concat(new[] { "Attack", "Hit" }.SelectMany(n => new[] { n + "!:DamageNumber", n + "/Label_Damage:UILabel", n + "/Critical " + n + "/Miss " + n + "/Guard " + n + "/Sprite_Damage:UISprite",
				n + ".damageLabel=" + n + "/Label_Damage", n + ".critical=" + n + "/Critical", n + ".miss=" + n + "/Miss", n + ".guard=" + n + "/Guard", n + ".damageSprite=" + n + "/Sprite_Damage", "." + n + "=" + n })).ToArray() },
			{ "Ingame_EnemyInfo", new[] { ":Ingame_EnemyInfo,UIPanel",
				string.Join(" ", new[] { "Obj_Name/Label_Name", "Obj_Level/Label_Level", "Obj_Familiarity/Label_Type", "Obj_Familiarity/Label_MasteryRank" }.Select(l => "Anchor_R/Spr_MainBG/Obj_EnemyInfo_Status/" + l)) + ":UILabel",
				string.Join(" ", new[] { "Obj_Health/HealthResult", "Obj_Health/Health", "Obj_Name/ResearchResult" }.Select(l => "Anchor_R/Spr_MainBG/Obj_EnemyInfo_Status/" + l)) + ":UISprite",
				"Anchor_R/Spr_MainBG/Obj_EnemyInfo_Status/Obj_Slayer", "Anchor_R/Spr_MainBG/StatusGrid:EnemyStatusGrid,UIGrid", "Anchor_R/Spr_MainBG/StatusGridBg:UISprite",
				Rows("Anchor_R/Spr_MainBG/Obj_ItemBox/Itembox_{0:00}/Texture", 0, 5) + ":UITexture", Rows("Anchor_R/Spr_MainBG/Obj_ItemBox/Itembox_{0:00}/Sprite", 0, 5) + " " + Rows("Anchor_R/Spr_MainBG/Obj_ItemBox/Itembox_{0:00}/Spr_Rand", 0, 5) + ":UISprite",
				Rows("Anchor_R/Spr_MainBG/Obj_ItemBox/Itembox_{0:00}/Label", 0, 5) + ":UILabel" } },
			{ "BattleCharacter", new[] { ":BattleCharacter", "Container/Effect:BattleCharacterEffect", "Container/Effect/TeamStimuli! Container/Effect/TeamUnstoppable!",
				"Container/Effect.teamStimuliEffect=Container/Effect/TeamStimuli", "Container/Effect.teamUnStoppableEffect=Container/Effect/TeamUnstoppable", "BattleWord_AppearChar/Label_BattleWord:UILabel",
				"Container/IngameSkinRenderer/Texture_SubSkin:UITexture", Rows("Container/IngameSkinRenderer/Texture_SubSkin/SubTex_{0}", 0, 7) + ":UITexture" }
				.Concat(Skin("Container/IngameSkinRenderer", "IngameSkinRenderer,BoxCollider2D")).Concat(new[] { "Container/IngameSkinRenderer.textureSubSkin=Container/IngameSkinRenderer/Texture_SubSkin" }).ToArray() },
			{ "PanelStatusIcon", new[] { ":PanelStatusIcon,UIPanel", "Container/Grid:StatusIconGrid,UIGrid", "Container/ToolTip!:StatusIconTooltip", "Container/ToolTip/Label_Name Container/ToolTip/Label_Desc:UILabel",
				"Prefabs!/StatusIcon:StatusIcon,UIWidget", "Prefabs/StatusIcon/icon Prefabs/StatusIcon/frame Prefabs/StatusIcon/mask:UISprite", "Prefabs/StatusIcon/label:UILabel", "Prefabs/StatusIcon/effect",
				".prefabStatusIcon=Prefabs/StatusIcon" } },
			{ "Emoji", new[] { ":Ingame_Emoji", "SelectEmoji!", "More/closeArea:UIEventTrigger", ".selectEmojiPanel=SelectEmoji", Rows("SelectEmoji/Emoji_{0:00}", 1, 4) + ":EmojiProperty,ArchTweenButton",
				Rows("SelectEmoji/Emoji_{0:00}/Sprite", 1, 4) + ":UISprite", ".emojis=" + Rows("SelectEmoji/Emoji_{0:00}", 1, 4) }
				.Concat(Enumerable.Range(1, 4).Select(i => string.Format("SelectEmoji/Emoji_{0:00}.sprite=SelectEmoji/Emoji_{0:00}/Sprite", i)))
				.Concat(new[] { "Hi", "Thanks", "Sorry", "Comeon" }.Select((t, i) => string.Format("SelectEmoji/Emoji_{0:00}.type=Emoji_{1}", i + 1, t))).ToArray() },
			{ "EventEffect", new[] { ":EventEffect,UIPanel", "EventEffect:UIWidget", "EventEffect/QueueEffectControl:DelegateQueueControl", "EventEffect/LabelBack EventEffect/SpriteBack EventEffect/SpriteBar:UISprite",
				"EventEffect/LabelBack/Label EventEffect/Damage:UILabel", "EventEffect/SpriteMain EventEffect/SpriteCover EventEffect/SpriteCircle EventEffect/SpriteAdd:UISprite,UISpriteAnimation",
				"EventEffect/TextureMain:UITexture", "EventEffect/Miss EventEffect/Guard" } },
			{ "PanelTextAlert", new[] { ":PanelTextAlert,UIPanel", "BackShade", "Label_Desc Button/Label:UILabel", "Button:UIButton", ".backShade=BackShade", ".desc=Label_Desc", ".button=Button", ".buttonDesc=Button/Label" } },
			{ "PanelStartWeapon", new[] { ":PanelStartWeapon,UIPanel", Rows("Weapon_0{0}", 0, 5) + ":StartWeaponView,UIWidget", Rows("Weapon_0{0}/Texture_Icon", 0, 5) + ":UITexture",
				Rows("Weapon_0{0}/Label_Name", 0, 5) + ":UILabel", Rows("Weapon_0{0}/Highlight", 0, 5), ".weaponItemViews=" + Rows("Weapon_0{0}", 0, 5) } },
			{ "Ingame_StartEquip", new[] { ":Ingame_StartEquip,UIPanel", "SelectUI/Select_1 SelectUI/Select_2 SelectUI/Select_Non",
				"SelectUI/Select_1/Spr_Recommend/Label_Recommend SelectUI/Select_1/Label_ItemText SelectUI/Select_2/Spr_Recommend/Label_Recommend SelectUI/Select_2/Label_ItemText:UILabel",
				"SelectUI/Select_1/Texture SelectUI/Select_2/Texture:UITexture" } },
			{ "GameOverEffect", new[] { ":GameOverEffect,EndGameAnimation,Animator,UIPanel", ".mAlpha=0", "BgShadow_Black:UISprite", "Pic Button:UITexture", "Team", "Team/Pic_1 Team/Pic_2:UITexture",
				"SubjectCode DeadReason Message:UILabel", "GameWin/btn_off", ".objBgShadow_Black=BgShadow_Black", ".anim=", ".pic=Pic", ".team=Team", ".team_pics=Team/Pic_1 Team/Pic_2",
				".char_subjecCode=SubjectCode", ".deadReasonLabel=DeadReason", ".message=Message", ".button=Button", "Button:UIButton", "Button.onClick=#OnClickEnd" } },
			{ "GameWinEffect", new[] { ":GameWinEffect,EndGameAnimation,Animator,UIPanel", ".mAlpha=0", "Pic Button:UITexture", "Team", "Team/Pic_1 Team/Pic_2:UITexture", "SubjectCode Message Comment:UILabel", "GameWin/btn_off",
				".anim=", ".pic=Pic", ".team=Team", ".team_pics=Team/Pic_1 Team/Pic_2", ".char_subjecCode=SubjectCode", ".message=Message", ".comment=Comment", ".button=Button", "Button:UIButton", "Button.onClick=#OnClickEnd" } },
			{ "Tournament_Win_Panel", new[] { ":AcUIB_Tournament_Win_Panel,Animator,UIPanel", ".mAlpha=0", "tournament_win:Animator", "Text/Label_Win Text/Label_Shadow:UILabel" } },
			{ "Ingame_Result", new[] { ":Ingame_Result,UIPanel", ".mAlpha=0", "Panel/btn_chat Panel/btn_players Panel/btn_sns Panel/btn_end!", "Panel/bg_top/labelTitle:UILabel", "Panel/bg_top/bg_winTitleLine",
				"Panel/bg_top/bg_title:UISprite", "UserInfo:IngameUserInfo,UIWidget", "UserInfo/LevelUp UserInfo/LevelUpBar", "UserInfo/Nick UserInfo/Level:UILabel", "UserInfo/Right UserInfo/Left:UISprite",
				"UserInfo/Exp:UISlider", "UserInfo.effectLevelUp=UserInfo/LevelUp", "UserInfo.effectLevelUpBar=UserInfo/LevelUpBar", "UserInfo.nickName=UserInfo/Nick", "UserInfo.level=UserInfo/Level",
				"UserInfo.rightLevelIcon=UserInfo/Right", "UserInfo.leftLevelIcon=UserInfo/Left", "UserInfo.silderExp=UserInfo/Exp", "UserInfo.widget=UserInfo",
				"Left:IngmeRewardLeft", "Left/point", "Left/Table:UITable", "Left/Table/Sprite_Title:UISprite", "Left/Mode Left/Table/Nick:UILabel", "Left/League Left/LeagueLevel Left/PointIcon:UISprite",
				"Left/Rewards:UITable", "Left.gameMode=Left/Mode", "Left.iconLeague=Left/League", "Left.iconLeagueLevel=Left/LeagueLevel", "Left.iconPoint=Left/PointIcon", "Left.nickName=Left/Table/Nick",
				"Left.table=Left/Rewards",
				"Right:IngameRewardRight", "Right/Scroll:UITable", "Right/Gem", "Right.rewardScrollView=Right/Scroll", "Right.rewardGemGroup=Right/Gem",
				".widgetUserInfo=UserInfo", ".widgetLeft=Left", ".widgetRight=Right",
				"Panel/btn_chat Panel/btn_players Panel/btn_sns Panel/btn_end:UIButton", "Panel/btn_chat.onClick=#OnClickChatBtn", "Panel/btn_players.onClick=#OnOpenPlayers",
				"Panel/btn_sns.onClick=#OnClickSnsBtn", "Panel/btn_end.onClick=#OnClickLeft" }
				.Concat(Skin("SkinRenderer")).Concat(RewardEntry("Left/Point", 0, false, false)).Concat(RewardEntry("Left/Boost", 0, false, false)).Concat(RewardEntry("Left/Players", 1, false, false))
				.Concat(RewardEntry("Left/Kills", 1, false, false)).Concat(RewardEntry("Left/Monsters", 1, false, false)).Concat(RewardEntry("Left/Assists", 1, false, false)).Concat(RewardEntry("Left/Exp", 1, false, true))
				.Concat(Enumerable.Range(0, 3).SelectMany(g => RewardEntry("Right/Title_" + g, g, true, false).Concat(Enumerable.Range(0, 5).SelectMany(i => RewardEntry("Right/Entry_" + g + "_" + i, g, false, false)))))
				.Concat(new[] { "Left.rewards=Left/Point Left/Boost Left/Players Left/Kills Left/Monsters Left/Assists Left/Exp",
					"Right.rewards=" + string.Join(" ", Enumerable.Range(0, 3).SelectMany(g => new[] { "Right/Title_" + g }.Concat(Enumerable.Range(0, 5).Select(i => "Right/Entry_" + g + "_" + i)))) }).ToArray() },
			{ "Ingame_Result_Players", new[] { ":Ingame_Result_Players,UIPanel", ".mAlpha=0", "Panel_Rank:UIPanel,UIScrollView", "Panel_Rank/Grid:UIGrid", "Scrollbar:UIScrollBar", "Btn_Detail:UILabel,UIButton", "Btn_Detail.onClick=#OnClickDetail", "Btn_Close Btn_Left:UIButton",
				"Btn_Close.onClick=#OnClickClose", "Btn_Left.onClick=#OnClickLeft",
				".scrollView=Panel_Rank", ".grid=Panel_Rank/Grid", ".detailButton=Btn_Detail" }
				.Concat(Enumerable.Range(1, 10).SelectMany(i => PlayerRow(string.Format("Panel_Rank/Grid/UserListInfo_{0:00}", i), "ResultPlayerItem"))).ToArray() },
			{ "Share", new[] { ":AcUIB_Share,UIPanel", "Button_Close Button_Share Button_Capture:UISprite,BoxCollider2D", "Label_Name Label_Rank Label_Kill:UILabel", "Sprite_Title Sprite_Title_Label Sprite_QR:UISprite" }
				.Concat(Skin("SkinRenderer")).ToArray() },
			{ "RankUpEffect", new[] { ":RankUpEffect,UIPanel", "Panel/Spr_RankUp_League_Icon:UISprite", "Panel/Spr_RankUp_League_Icon/Spr_RankUp_League_Level_Icon:UISprite", "Spr_Back_Shade",
				"Panel/Btn_RankUp_Confirm:UIButton", "Panel/Btn_RankUp_Confirm.onClick=#OnClickCloseRankUpEffect", "Panel/Label_RankUp_Desc:UILabel", "Wing", "ChangeIcon", ".wing=Wing", ".transChangeIcon=ChangeIcon" } },
			{ "RankDownEffect", new[] { ":RankDownEffect,UIPanel", "Spr_Back_Shade", "Btn_RankDown_Confirm:UIButton", "Btn_RankDown_Confirm.onClick=#OnClickCloseRankDownEffect", "Spr_RankDown_League_Icon_Before Spr_RankDown_League_Icon_After:UISprite",
				"Spr_RankDown_League_Icon_Before/Spr_RankDown_League_Level_Icon Spr_RankDown_League_Icon_After/Spr_RankDown_League_Level_Icon:UISprite", "Label_RankDown_Desc:UILabel",
				"ChangeIcon", ".transChangeIcon=ChangeIcon" } },
			{ "IngameLoading", new[] { ":IngameLoading,UIPanel", "Spinner:UISprite,TweenAlpha", "BackShade", ".spinner=Spinner", ".backShade=BackShade" } },
			{ "Ingame_Cursor", new[] { ":Ingame_Cursor", "CursorSprite:UISprite", "CursorSprite.mColor=#FFFFFF00" } },
			{ "Ingame_Door", new[] { ":DoorAnimationManager,Animator", "Label:UILabel" } },
			{ "IntroEffect", new[] { ":IntroEffect,UIPanel", "Spr_Shade:UISprite" } },

			// Prefabs the battle scene's panels load.
			{ "UIG_Door", new[] { ":AcUIG_Door" } },
			{ "Basic_Lantern", new[] { ":LanternFX_PlayControl,Animator" } },
			{ "PanelCommandOverlay", new[] { ":CommandOverlay", "OverlayBasicUIPanel OverlayBasicInnerUIPanel OverlayTopPanel OverlayCastingPanel OverlayResultPanel OverlayWinLosePanel OverlayPopupPanel:UIPanel", "OverlayBasicUIPanel/FieldCommand/map OverlayBasicUIPanel/FieldCommand/rest OverlayBasicUIPanel/FieldCommand/stance OverlayBasicUIPanel/FieldCommand/potential OverlayBasicUIPanel/memoryList OverlayBasicUIPanel/aliveList OverlayBasicUIPanel/FieldCommand/skill OverlayBasicUIPanel/FieldCommand/navigation OverlayTopPanel/popupCharInfo/Label_00 OverlayTopPanel/popupCharInfo/Label_01 OverlayTopPanel/popupSkillCasting/Label_00 OverlayCastingPanel/popupCasting/Label_00 OverlayTopPanel/popupRemeber/Label_00 OverlayTopPanel/popupRemeber/Label_01 OverlayTopPanel/popupRemeber/Label_02 OverlayTopPanel/popupRemeber/Label_03 OverlayTopPanel/popupRest/Label_00 OverlayTopPanel/popupRest/Label_01 OverlayTopPanel/popupRest/Label_02 OverlayTopPanel/popupRest/Label_03 OverlayTopPanel/popupItem/Multi/Label_00 OverlayTopPanel/popupItem/Multi/Label_01 OverlayTopPanel/popupItem/Multi/Label_02 OverlayTopPanel/popupItem/Single/Label_00 OverlayTopPanel/popupItem/Single/Label_01 OverlayTopPanel/popupItem/Single/Label_02 OverlayTopPanel/popupItem/Single/Label_03 OverlayTopPanel/popupItem/Remember OverlayTopPanel/popupCombat/Label_00 OverlayTopPanel/popupCombat/Label_01 OverlayTopPanel/popupCombat/Label_02 OverlayTopPanel/popupCharItem/Label_00 OverlayTopPanel/popupCharItem/Label_01 OverlayTopPanel/popupCharItem/Label_02 OverlayTopPanel/popupMakeItem/Label_00 OverlayTopPanel/popupMakeItem/Label_01 OverlayTopPanel/popupMakeItem/Label_02 OverlayBasicInnerUIPanel/SmartCommand/InvenFrame/Panel/Label OverlayBasicInnerUIPanel/SmartCommand/InvenCommand/Label_01 OverlayBasicInnerUIPanel/SmartCommand/InvenCommand/Label_02 OverlayPopupPanel/popupBasic/Label_00 OverlayPopupPanel/popupBasic/Label_01 OverlayResultPanel/popupResult/Label_00 OverlayResultPanel/popupResult/Label_01 OverlayWinLosePanel/popupWinLose/Label_00 OverlayWinLosePanel/popupWinLose/Label_01:UILabel", "OverlayBasicUIPanel/FieldCommand/map/Frame OverlayBasicUIPanel/FieldCommand/rest/Frame OverlayBasicUIPanel/FieldCommand/stance/Frame OverlayBasicUIPanel/FieldCommand/potential/Frame OverlayBasicUIPanel/memoryList/Frame OverlayBasicUIPanel/aliveList/Frame OverlayBasicUIPanel/FieldCommand/skill/Frame OverlayBasicUIPanel/FieldCommand/navigation/Frame OverlayTopPanel/popupCharInfo/Label_00/Frame OverlayTopPanel/popupCharInfo/Label_01/Frame OverlayTopPanel/popupSkillCasting/Label_00/Frame OverlayCastingPanel/popupCasting/Label_00/Frame OverlayTopPanel/popupRemeber/Label_00/Frame OverlayTopPanel/popupRemeber/Label_01/Frame OverlayTopPanel/popupRemeber/Label_02/Frame OverlayTopPanel/popupRemeber/Label_03/Frame OverlayTopPanel/popupRest/Label_00/Frame OverlayTopPanel/popupRest/Label_01/Frame OverlayTopPanel/popupRest/Label_02/Frame OverlayTopPanel/popupRest/Label_03/Frame OverlayTopPanel/popupItem/Multi/Label_00/Frame OverlayTopPanel/popupItem/Multi/Label_01/Frame OverlayTopPanel/popupItem/Multi/Label_02/Frame OverlayTopPanel/popupItem/Single/Label_00/Frame OverlayTopPanel/popupItem/Single/Label_01/Frame OverlayTopPanel/popupItem/Single/Label_02/Frame OverlayTopPanel/popupItem/Single/Label_03/Frame OverlayTopPanel/popupItem/Remember/Frame OverlayTopPanel/popupCombat/Label_00/Frame OverlayTopPanel/popupCombat/Label_01/Frame OverlayTopPanel/popupCombat/Label_02/Frame OverlayTopPanel/popupCharItem/Label_00/Frame OverlayTopPanel/popupCharItem/Label_01/Frame OverlayTopPanel/popupCharItem/Label_02/Frame OverlayTopPanel/popupMakeItem/Label_00/Frame OverlayTopPanel/popupMakeItem/Label_01/Frame OverlayTopPanel/popupMakeItem/Label_02/Frame OverlayBasicInnerUIPanel/SmartCommand/InvenFrame/Panel/Label/Frame OverlayBasicInnerUIPanel/SmartCommand/InvenCommand/Label_01/Frame OverlayBasicInnerUIPanel/SmartCommand/InvenCommand/Label_02/Frame OverlayPopupPanel/popupBasic/Label_00/Frame OverlayPopupPanel/popupBasic/Label_01/Frame OverlayResultPanel/popupResult/Label_00/Frame OverlayResultPanel/popupResult/Label_01/Frame OverlayWinLosePanel/popupWinLose/Label_00/Frame OverlayWinLosePanel/popupWinLose/Label_01/Frame:UISprite", "OverlayBasicInnerUIPanel/SmartCommand/InvenFrame:UISprite",
				"OverlayTopPanel/popupSkillCasting OverlayCastingPanel/popupCasting OverlayResultPanel/popupResult OverlayWinLosePanel/popupWinLose OverlayPopupPanel/popupBasic" } },
			{ "ChatLog", new[] { ":ChatLog,UISprite,TweenAlpha", "Label Macro:UILabel", "Macro/Sprite:UISprite" } },
			{ "FieldMapSkillIcon", new[] { ":FieldMapSkillIcon,UISprite", "SkillIcon:UISprite", ".SkillIcon=SkillIcon" } },
			{ "IngameUI_2nd", new[] { ":UIAtlas" } },
			{ "IngameUI_1st", new[] { ":UIAtlas" } },
			{ "StatusIcons", new[] { ":UIAtlas" } },
			{ "EffectTotal", new[] { ":UIAtlas" } },
			{ "MiniMap", new[] { ":UIAtlas" } },
			{ "Tx_ItemIcon", new[] { ":UITexture" } },
			{ "ArchUIRecycle_NewIcon", new[] { ":ArchUIRecycle_NewIcon" } },
		};
	}
}
