/*
 * Lays out the spectator screen: the Observer scene's root objects and, in ObserverPrefabs, the
 * prefabs they place, in the same path-entry form as the match tables. Helper methods build the
 * repeated pieces: each map area, the equipment and bag slots, the status and skill icons, and the
 * two fighters of the fight view, which reuse Skin from the match tables. ZoneNames supplies the
 * area labels that SpectateZone writes. All of it is computed once while the static fields
 * initialize, and ZoneNames is declared above ObserverPrefabs, so it is filled before
 * ObserverPrefabs' initializer calls SpectateZone.
 */
using System.Collections.Generic;
using System.Linq;

namespace Host
{
	// The observer scene (Observer) as its scene file holds it: the UI root with its camera and under it the spectator's
	// background, the common HUD that switches between the map overview and the watched player's detail, the collider
	// that closes an open panel, the alive list, the back key, the end effect and the result; and the prefabs its panels load.
	public static partial class Scenes
	{
		/// <summary>
		/// Full paths from the scene root, with a space in a name written as %20, as in UI%20Root.
		/// The SpectatorUIManager entries link its ingameReconnectUIControl and
		/// ingameWifiQualityCheck fields by path, and the reconnect control's progressTimeLabel
		/// points at its Label_Time child. Most children of Camera are placed prefabs after a
		/// less-than sign. Spectator_Background, SpectateCommonUI, SpectatorDefaultPanel,
		/// SpectatorDetailPanel, Spectator_AliveList, Observer_EndEffect and Observer_Result are
		/// keys of ObserverPrefabs below.
		/// </summary>
		static readonly string[] Observer =
		{
			"UI%20Root:UIRoot", "UI%20Root/Camera:Camera,UICamera",
			"UI%20Root/Camera/SpectatorUIManager:SpectatorUIManager", "UI%20Root/Camera/SpectatorUIManager/Reconnect!:IngameReconnectUIControl",
			"UI%20Root/Camera/SpectatorUIManager/Reconnect/Label_Time:UILabel", "UI%20Root/Camera/SpectatorUIManager/Reconnect.progressTimeLabel=UI%20Root/Camera/SpectatorUIManager/Reconnect/Label_Time",
			"UI%20Root/Camera/SpectatorUIManager/WifiQuality!", "UI%20Root/Camera/SpectatorUIManager.ingameReconnectUIControl=UI%20Root/Camera/SpectatorUIManager/Reconnect",
			"UI%20Root/Camera/SpectatorUIManager.ingameWifiQualityCheck=UI%20Root/Camera/SpectatorUIManager/WifiQuality",
			"UI%20Root/Camera/Spectator_Background<Spectator_Background", "UI%20Root/Camera/Ingame_Door<Ingame_Door",
			"UI%20Root/Camera/SpectatorDefaultPanel!<SpectatorDefaultPanel", "UI%20Root/Camera/SpectatorDetailPanel!<SpectatorDetailPanel",
			"UI%20Root/Camera/SpectateCommonUI<SpectateCommonUI", "UI%20Root/Camera/MainCollider<MainCollider", "UI%20Root/Camera/Panel_PopUp!<PopUp",
			"UI%20Root/Camera/Spectator_AliveList!<Spectator_AliveList", "UI%20Root/Camera/BackKeyControl:BackKeyControl",
			"UI%20Root/Camera/Observer_EndEffect!<Observer_EndEffect", "UI%20Root/Camera/Observer_Result<Observer_Result",
			"UI%20Root/Camera/Ingame_Result_Players<Ingame_Result_Players", "UI%20Root/Camera/IngameLoading!<IngameLoading",
		};

		// The names the area labels of the spectator's map hold, as drawn on it.
		static readonly Dictionary<int, string> ZoneNames = new Dictionary<int, string>
		{
			{ 1, "골목길" }, { 14, "병원" }, { 15, "호텔" }, { 17, "연구소" }, { 18, "호수" }, { 23, "파멸의 섬" }, { 24, "포로수용소" }, { 26, "학교" },
		};

		// The files the spectator's panels load blank: the default background, the kill icon of the log, the profile mask.
		static readonly string[] ObserverAssets = { "S1.png", "Ingame_Kill_Icon.png", "rounder10_bg_white_90.png" };

		// An area of the spectator's map: its zone button with its name, the monsters, trap, sounds and field effects on it,
		// and the marks of the players (alive or dead) in it.
		static string[] SpectateZone(string path, int field)
		{
			// Short names for the three subtrees every area has: the clickable Zone, the MapIcons
			// layer and the PlayerMark. corpse reaches two levels under the mark,
			// Corpse/corpseAlpha, where the dead players' sprites sit, while the Corpse object
			// itself only takes a UIPanel.
			string zone = path + "/Zone", icons = path + "/MapIcons", mark = path + "/PlayerMark", corpse = mark + "/Corpse/corpseAlpha";
			// The Zone's optionNumber receives the field number, so SpectateZone("…/Zone_14", 14)
			// writes Zone.optionNumber=14. The Fx object's screamP, noisyP and gunP all point at
			// the one Situation animator. The monster's mobIcons link names Mob_0 and Mob_1, the
			// same two sprites declared under its grid. The closing Concat looks up field in
			// ZoneNames. Because dictionary keys are unique, it appends at most one mText entry
			// for Label_MapName. A field with no name there, such as 2, gets no text entry for its
			// label.
			return new[] { path + ":SpectateMapZone", zone + ":MapFieldObject,UISprite,ArchTweenButton,ButtonProperty", zone + ".optionNumber=" + field,
				zone + "/Nameback " + zone + "/Spr_Warning " + zone + "/Spr_Warning/Sprite:UISprite", zone + "/Nameback/Label_MapName:UILabel", zone + "/Spr_Warning/Spr_WarningIcon",
				zone + "/SafetyEffect:UISprite,TweenAlpha", zone + "/Spr_Ban",
				icons + ":MiniMapIconZone", icons + "/Trap:UISprite,TweenAlpha", icons + "/Trap/TrapIcon:UITexture", icons + "/Monster:MobFieldObject,UIWidget,TweenAlpha",
				icons + "/Monster/Grid:UIGrid", icons + "/Monster/Grid/Mob_0 " + icons + "/Monster/Grid/Mob_1:UISprite", icons + "/Monster.grid=" + icons + "/Monster/Grid",
				icons + "/Monster.mobIcons=" + icons + "/Monster/Grid/Mob_0 " + icons + "/Monster/Grid/Mob_1", icons + "/Fx:MapFieldSound", icons + "/Fx/Situation!:Animator",
				icons + "/Fx.screamP=" + icons + "/Fx/Situation", icons + "/Fx.noisyP=" + icons + "/Fx/Situation", icons + "/Fx.gunP=" + icons + "/Fx/Situation",
				icons + "/FieldStatusEffect:MapFieldStatusEffect",
				mark + ":PlayerMapMark", mark + "/OnePlayer " + mark + "/Players:UISprite", mark + "/OnePlayer/Situation_Dead:PlayerDeadEffect", mark + "/OnePlayer/Texture:UITexture",
				mark + "/Players/PlayersLabel:UILabel", mark + "/Corpse:UIPanel", corpse + ":TweenAlpha", corpse + "/DeadPlayer " + corpse + "/DeadPlayers:UISprite",
				corpse + "/DeadPlayer/Texture:UITexture", corpse + "/DeadPlayers/Label:UILabel" }
				.Concat(ZoneNames.Where(x => x.Key == field).Select(x => zone + "/Nameback/Label_MapName.mText=" + x.Value)).ToArray();
		}

		// An item slot of the watched player's equipment or bag.
		static string[] SpectateSlot(string path, string component)
		{
			// Four entries per slot: the slot with its component list, its Texture, one UISprite
			// entry shared by Grade and its child Grade%20(1), and a Label. The detail panel calls
			// it for six equipment slots with SpectatePlayerEquipSlot,EquipmentSlotType and for
			// six bag slots with SpectatePlayerInventorySlot. Both sets are named Slot%20(0) to
			// Slot%20(5).
			return new[] { path + ":" + component, path + "/Texture:UITexture", path + "/Grade " + path + "/Grade/Grade%20(1):UISprite", path + "/Label:UILabel" };
		}

		// A skill or status icon of the detail view.
		static string[] SpectateIcon(string path)
		{
			// Three entries: the icon root with Spectator_StatusIcon and UIWidget, one UISprite
			// entry for its icon, mask and frame children, and a UILabel for label. The detail
			// panel uses it for the status icon template under Status/Prefabs and for Skill_0 to
			// Skill_3. The skill paths are later joined into the skill UI's iconObjects link.
			return new[] { path + ":Spectator_StatusIcon,UIWidget", path + "/icon " + path + "/mask " + path + "/frame:UISprite", path + "/label:UILabel" };
		}

		// A fighter of the fight view: its animator, skin, weapon effects and the action panel with its damage mark.
		static string[] Fighter(string path, string renderer, string actionUI)
		{
			// skin is the renderer's Skin child, and mark is the damage mark inside the action
			// panel; both recur in the entries and links below.
			string skin = path + "/Skin", mark = path + "/ActionPanel/DamageMark";
			// Starts from Skin with the component list IngameSkinRenderer,BoxCollider2D, then adds
			// the fighter's own entries. The renderer gets an Animator, its animator field points
			// at itself, and skinRenderer points at Skin; a Texture_SubSkin with its pieces and
			// the particle effects follow. The same Rows call produces both the ParticleSystem
			// entry and the fx link, so the two name the same paths. The action panel takes the
			// given UI component, its damageMark link points at the mark, and the mark's tween
			// link points back at the mark itself.
			return Skin(skin, "IngameSkinRenderer,BoxCollider2D").Concat(new[] { path + ":" + renderer + ",Animator", path + ".animator=" + path, path + ".skinRenderer=" + skin,
				skin + "/Texture_SubSkin:UITexture", Rows(skin + "/Texture_SubSkin/SubTex_{0}", 0, 7) + ":UITexture", skin + ".textureSubSkin=" + skin + "/Texture_SubSkin",
				Rows(path + "/Fx/Fx_{0}", 0, 6) + ":ParticleSystem", path + ".fx=" + Rows(path + "/Fx/Fx_{0}", 0, 6),
				path + "/ActionPanel:" + actionUI, mark + ":DamageMark,TweenAlpha", mark + "/Damage!:DamageUILabel", mark + "/AddMark!:UISprite",
				mark + ".damageUILabel=" + mark + "/Damage", mark + ".addMark=" + mark + "/AddMark", mark + ".tween=" + mark, path + "/ActionPanel.damageMark=" + mark }).ToArray();
		}

		/// <summary>
		/// Prefab entries for the spectator screen, in the same form as MatchPrefabs; a value after
		/// onClick= is a method name prefixed with #, as in Btn_Toggle.onClick=#OnClickToggle. The
		/// default panel adds one SpectateZone per value of MapFields under Minimap/Map_Lumia. In
		/// the detail panel, equipment slot 0 gets SlotType=WEAPON, and any other slot i gets the
		/// ItemType cast from i, written out by the enum's ToString. AllPlayerUI adds five entries
		/// for each of Player_1 to Player_10. The alive list's rows are formatted with {0:00},
		/// giving UserListInfo_01 to UserListInfo_10.
		/// </summary>
		static readonly Dictionary<string, string[]> ObserverPrefabs = new Dictionary<string, string[]>
		{
			{ "Spectator_Background", new[] { ":Spectator_Background", "Noon Night:UnityEngine.UI.RawImage", "Fade Time:Animator",
				".backgroundImage=Noon", ".backgroundNightImage=Night", ".fade=Fade", ".timeAnimator=Time" } },
			{ "SpectateCommonUI", new[] { ":SpectateCommonUI,UIPanel", "RestrictionTime:RestrictionTimeLabel", "RestrictionTime/BG:UISprite",
				"RestrictionTime/Label_Desc RestrictionTime/Label_Place RestrictionTime/Label_Time Label_Alive Label_PlayTime Btn_Toggle/Label MessageBox/Label:UILabel", "RestrictionTime/Siren",
				"RestrictionTime.placeLabel=RestrictionTime/Label_Place", "RestrictionTime.timeLabel=RestrictionTime/Label_Time", "RestrictionTime.sirenObject=RestrictionTime/Siren",
				"MessageBox Fade:UIWidget,TweenAlpha", ".restrictionTimeLabel=RestrictionTime", ".aliveLabel=Label_Alive", ".playTimeLabel=Label_PlayTime",
				".toggleButtonLabel=Btn_Toggle/Label", ".messageBox=MessageBox", ".messageLabel=MessageBox/Label", ".fade=Fade",
				"Btn_Toggle Btn_Alive Btn_Chat Btn_GiveUp:UISprite,UIButton", "Btn_Toggle.onClick=#OnClickToggle", "Btn_Alive.onClick=#OnClickAlive",
				"Btn_Chat.onClick=#OnClickChat", "Btn_GiveUp.onClick=#OnClickGiveUp" } },
			{ "SpectatorDefaultPanel", new[] { ":SpectatorDefaultPanel,UIPanel", "Minimap:Spectator_Minimap", ".minimap=Minimap",
				"LogPanel:SpectateLogPanel,UIPanel", "LogPanel/ScrollView:UIScrollView,UIPanel", "LogPanel/ScrollView/Table:UITable", ".logPanel=LogPanel",
				"LogPanel.panel=LogPanel", "LogPanel.scrollView=LogPanel/ScrollView", "LogPanel.table=LogPanel/ScrollView/Table",
				"Btn_Corpse Btn_Mob Btn_Trap:UISprite,UIButton", "Btn_Corpse.onClick=#OnClickCorpseButton", "Btn_Mob.onClick=#OnClickMobButton", "Btn_Trap.onClick=#OnClickTrapButton" }
				.Concat(MapFields.SelectMany(f => SpectateZone("Minimap/Map_Lumia/Zone_" + f, f))).ToArray() },
			{ "SpectatorLog", new[] { ":SpectateLiveLogItem", "Label_Time:UILabel", "MessageTable:SpectateLogMessageTable,UITable", "MessageTable/Label_Message:UILabel",
				"MessageTable/ImageGrid:SpectateLogImageGrid,UIGrid", ".timeLabel=Label_Time", ".messageTable=MessageTable", "MessageTable.table=MessageTable",
				"MessageTable.message=MessageTable/Label_Message", "MessageTable.imageGrid=MessageTable/ImageGrid", "MessageTable/ImageGrid.grid=MessageTable/ImageGrid" } },
			{ "SpectatorDetailPanel", new[] { ":SpectatorDetailPanel,UIPanel", "PlayerUI:Spectator_PlayerUI", "PlayerUI/Skills:PlayerMainSkillUI", "PlayerUI/Profile:SpectatePlayerProfile", "PlayerUI/Profile/Stance:UISprite", "PlayerUI/Profile/Nickname PlayerUI/Profile/Level PlayerUI/Profile/Offence PlayerUI/Profile/Defence:UILabel",
				"PlayerUI/Profile/Exp:UIProgressBar", "PlayerUI/Profile/HP PlayerUI/Profile/ST:SpectatePlayerLifeBar,UIProgressBar", "PlayerUI/Profile/HP/Label_Point PlayerUI/Profile/ST/Label_Point:UILabel",
				"PlayerUI/Profile/Mastery:MasteryBox", "PlayerUI/Profile/Mastery/Exp:UIProgressBar", "PlayerUI/Profile/Mastery/Icon:UISprite",
				"PlayerUI/Profile/Mastery.expBar=PlayerUI/Profile/Mastery/Exp", "PlayerUI/Profile/Mastery.masteryIcon=PlayerUI/Profile/Mastery/Icon", "PlayerUI/Profile.stanceMark=PlayerUI/Profile/Stance", "PlayerUI/Profile.nicknameLabel=PlayerUI/Profile/Nickname", "PlayerUI/Profile.expBar=PlayerUI/Profile/Exp",
				"PlayerUI/Profile.levelLabel=PlayerUI/Profile/Level", "PlayerUI/Profile.offenceLabel=PlayerUI/Profile/Offence", "PlayerUI/Profile.defenceLabel=PlayerUI/Profile/Defence",
				"PlayerUI/Profile.hpBar=PlayerUI/Profile/HP", "PlayerUI/Profile.stBar=PlayerUI/Profile/ST", "PlayerUI/Profile.masteryBox=PlayerUI/Profile/Mastery",
				"PlayerUI/Status:SpectatorStatusIconPanel", "PlayerUI/Status/Grid:SpectateStatusIconGrid,UIGrid", "PlayerUI/Status/Prefabs!",
				"PlayerUI/Events:SimpleEventEffectUI", Rows("PlayerUI/Events/Tag_{0}", 0, 2) + ":SimpleEventTag", Rows("PlayerUI/Events/Tag_{0}/Sprite", 0, 2) + ":UISprite",
				Rows("PlayerUI/Events/Tag_{0}/Label", 0, 2) + ":UILabel", "PlayerUI/Events.tags=" + Rows("PlayerUI/Events/Tag_{0}", 0, 2),
				"PlayerUI/Equip PlayerUI/Inven", "PlayerUI.equipTrans=PlayerUI/Equip", "PlayerUI.invenTrans=PlayerUI/Inven", "PlayerUI/MakeItem!:ParticleSystem", "PlayerUI._makeItemEffect=PlayerUI/MakeItem",
				"PlayerUI.skillUI=PlayerUI/Skills", "PlayerUI.profile=PlayerUI/Profile", "PlayerUI.statusIconPanel=PlayerUI/Status", "PlayerUI.eventEffectUI=PlayerUI/Events",
				"AllPlayerUI:AllPlayerUI",
				"Center:SpectateDetailCenterUI", "Center/Effect:SpectatePlayerEffect", "Center/Effect/Lantern Center/Effect/Attack_Trap", "Center/Effect/ExpCoin:ExpEffect",
				"Center/Effect/FieldEffect:SpectatorFieldEffect", "Center/Effect.lanternRoot=Center/Effect/Lantern", "Center/Effect.expEffect=Center/Effect/ExpCoin",
				"Center/Effect.Attack_Trap=Center/Effect/Attack_Trap", "Center/Effect.fieldEffect=Center/Effect/FieldEffect",
				"Center/Effect_Kill:KillEffect,Animator", "Center/Effect_Kill/KillCount/1 Center/Effect_Kill/KillCount/10:UISprite", "Center/Effect_Kill.killAnimator=Center/Effect_Kill",
				"Center/Effect_Kill.iconKillCount1=Center/Effect_Kill/KillCount/1", "Center/Effect_Kill.iconKillCount10=Center/Effect_Kill/KillCount/10", "Center/Assist:Animator",
				"Center/Target/MessageBox:PlayerMessageBox,UIWidget,TweenAlpha", "Center/Target/MessageBox/Icon:ArchImageRenderer", "Center/Target/MessageBox/Bar:UIProgressBar",
				"Center/Target/MessageBox/Bar/Foreground:UISprite", "Center/Target/MessageBox/Label:UILabel", "Center/Target/MessageBox/Bar.foregroundWidget=Center/Target/MessageBox/Bar/Foreground",
				"Center/Target/MessageBox.iconRenderer=Center/Target/MessageBox/Icon", "Center/Target/MessageBox.bar=Center/Target/MessageBox/Bar",
				"Center/Target/MessageBox.label=Center/Target/MessageBox/Label", "Center/Target/MessageBox.fade=Center/Target/MessageBox",
				"Center/Enemy/ActionPanel/Name:UIWidget", "Center/Enemy/ActionPanel/Name/Label:UILabel" }
				.Concat(Mastery("PlayerUI/Profile/Mastery/Rank")).Concat(SpectateIcon("PlayerUI/Status/Prefabs/StatusIcon"))
				.Concat(Enumerable.Range(0, 4).SelectMany(i => SpectateIcon("PlayerUI/Skills/Skill_" + i)))
				.Concat(Enumerable.Range(0, 6).SelectMany(i => SpectateSlot("PlayerUI/Equip/Slot%20(" + i + ")", "SpectatePlayerEquipSlot,EquipmentSlotType")
					.Append("PlayerUI/Equip/Slot%20(" + i + ").SlotType=" + (i == 0 ? BlackSurvival.Model.ItemType.WEAPON : (BlackSurvival.Model.ItemType)i))))
				.Concat(Enumerable.Range(0, 6).SelectMany(i => SpectateSlot("PlayerUI/Inven/Slot%20(" + i + ")", "SpectatePlayerInventorySlot")))
				.Concat(Enumerable.Range(1, 10).Select(i => "AllPlayerUI/Player_" + i).SelectMany(p => new[] { p + ":PlayerIcon,UIWidget,ArchTweenButton,Animator",
					p + "/Frame/ActiveFrame " + p + "/Frame/Target", p + "/Frame/HpStatus " + p + "/Frame/Skin:UITexture", p + "/Frame/Nickname:UILabel", p + "/Damage:DamageUILabel,Animator" }))
				.Concat(Fighter("Center/Target", "TargetPlayerRenderer", "PlayerActionUI")).Concat(Fighter("Center/Enemy", "EnemyPlayerRenderer", "EnemyPlayerActionUI"))
				.Concat(new[] { "Center/Enemy/ActionPanel.nameWidget=Center/Enemy/ActionPanel/Name", "Center/Enemy/ActionPanel.nameLabel=Center/Enemy/ActionPanel/Name/Label",
					"Center.effect=Center/Effect", "Center.target=Center/Target", "Center.enemy=Center/Enemy", "Center.kill=Center/Effect_Kill", "Center.assistAnimator=Center/Assist",
					"PlayerUI/Skills.iconObjects=" + Rows("PlayerUI/Skills/Skill_{0}", 0, 3), "PlayerUI/Profile/Mastery.rankUI=PlayerUI/Profile/Mastery/Rank",
					"PlayerUI/Status.prefabStatusIcon=PlayerUI/Status/Prefabs/StatusIcon", "AllPlayerUI.playerIcons=" + Rows("AllPlayerUI/Player_{0}", 1, 10),
					".playerUI=PlayerUI", ".allPlayerUI=AllPlayerUI", ".center=Center" }).ToArray() },
			{ "Spectator_AliveList", new[] { ":Spectator_AliveList,UIPanel", "ListScroll:UIPanel,UIScrollView", "ListScroll/Grid:UIGrid", "Btn_Reconnoiter:UISprite,ArchTweenButton",
				"Btn_Reconnoiter/Label bg_top/team/myTeamScore bg_top/team/otherTeamScore bg_top/classic/aliveCount:UILabel" }
				.Concat(Enumerable.Range(1, 10).SelectMany(i => PlayerRow(string.Format("ListScroll/Grid/UserListInfo_{0:00}", i), "AliveListItem"))).ToArray() },
			{ "Observer_EndEffect", new[] { ":Observer_EndEffect,EndGameAnimation,Animator,UIPanel", ".mAlpha=0", "Result Pic:UITexture", "SubjectCode Message ResultMessage:UILabel",
				"Button:UITexture,UIButton", "Button.onClick=#OnClickEnd", ".anim=", ".result_texture=Result", ".pic=Pic", ".char_subjecCode=SubjectCode", ".message=Message",
				".result_message=ResultMessage", ".button=Button" } },
			{ "Observer_Result", new[] { ":Observer_Result,UIPanel", ".mAlpha=0" } },
		};
	}
}
