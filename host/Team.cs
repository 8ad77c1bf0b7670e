/*
 * Builds the node and wiring lists for three team prefabs as plain string arrays and stores them
 * in TeamPrefabs under each prefab's name. Each entry is a path, optionally followed by ':' and
 * comma-separated component names, and several space-separated paths can share one list. Entries
 * of the form 'path.member=value' give a member its value, which is another path, a literal or a
 * 'path#Method' handler. The helper methods prefix every entry with the path they are given, so
 * one builder serves Player_0, Player_1 and each bag box. All of it is evaluated once, when the
 * static fields initialize.
 */
using System.Collections.Generic;
using System.Linq;

namespace Host
{
	// The battle scene's team panels as their prefabs hold them: a teammate's status row, the all-team view with its
	// alerts, bag and alert picker.
	public static partial class Scenes
	{
		// A teammate's row: face, name, level, mastery, area, health, weapon icon and death animation.
		static string[] TeamPlayerRow(string path, string component)
		{
			// Every entry starts with path, so calling this for "Player_0" and for "Player_1"
			// gives two separate sets. Only component differs between the status panel
			// (TeamPlayerStatusViewEntry) and the all-team view (TeamPlayerViewEntry). The closing
			// '.member=' entries point the row's fields at the children listed before them.
			return new[] { path + ":" + component, path + "/TagSlayer", path + "/Profile:UITexture",
				path + "/NickName " + path + "/Level " + path + "/KillDeath " + path + "/TopMastery " + path + "/FieldName:UILabel",
				path + "/Hp:UIProgressBar", path + "/Hp/Fg:UISprite", path + "/Hp.foregroundWidget=" + path + "/Hp/Fg",
				path + "/LabelEffector:LabelEffector", path + "/LabelEffector/Label:UILabel", path + "/LabelEffector.labels=" + path + "/LabelEffector/Label",
				path + "/Dead:UISprite,UISpriteAnimation", path + "/Equipments:TeamPlayerEquipments", path + "/Equipments/Weapon:TeamPlayerEquipIcon",
				path + "/Equipments/Weapon/Icon:UISprite", path + "/Equipments/Weapon.iconItemType=WEAPON", path + "/Equipments/Weapon.itemIcon=" + path + "/Equipments/Weapon/Icon",
				path + "/Equipments.equipIcons=" + path + "/Equipments/Weapon",
				path + ".tagSlayer=" + path + "/TagSlayer", path + ".profile=" + path + "/Profile", path + ".nickName=" + path + "/NickName", path + ".level=" + path + "/Level",
				path + ".killDeath=" + path + "/KillDeath", path + ".topMastery=" + path + "/TopMastery", path + ".fieldName=" + path + "/FieldName", path + ".hp=" + path + "/Hp",
				path + ".labelEffector=" + path + "/LabelEffector", path + ".animationDead=" + path + "/Dead", path + ".equipments=" + path + "/Equipments" };
		}

		// A teammate's row of the all-team view: its alerts and revival besides, and a press on it moves the player to its area.
		static string[] TeamPlayerView(string path)
		{
			// Concat is lazy, so ToArray turns the result into the returned array, with the row's
			// own entries first. "Alert<MyTeamAlert" names MyTeamAlert, which is also a key of
			// TeamPrefabs.
			return TeamPlayerRow(path, "TeamPlayerViewEntry").Concat(new[] { path + ":UIButton,BoxCollider2D", path + ".onClick=" + path + "#OnClickMoveMap",
				path + "/Alert<MyTeamAlert", path + ".alert=" + path + "/Alert",
				path + "/Revive:TeamReviveView", path + "/Revive/Bar:UIProgressBar", path + "/Revive/Name " + path + "/Revive/Desc " + path + "/ReviveDesc:UILabel", path + "/Revive/Icon:UITexture",
				path + "/Revive.progressBar=" + path + "/Revive/Bar", path + "/Revive.name=" + path + "/Revive/Name", path + "/Revive.desc=" + path + "/Revive/Desc",
				path + "/Revive.icon=" + path + "/Revive/Icon", path + ".reviveView=" + path + "/Revive", path + ".reviveDesc=" + path + "/ReviveDesc" }).ToArray();
		}

		// A box of the team's bag: the item, its owner, and a press on it.
		static string[] TeamBagBox(string path, bool mine)
		{
			// String concatenation turns mine into text, so isMyInven gets "True" or "False";
			// TeamPrefabs passes true only for Box_0.
			return new[] { path + ":TeamInventoryEntry", path + "/Empty " + path + "/IconBroken", path + "/IconItem:UITexture", path + "/Name " + path + "/Point " + path + "/Owner:UILabel",
				path + "/BG:UISprite,BoxCollider2D,UIButton", path + "/FindItem:FindItemEffect", path + "/FindItem/rare " + path + "/FindItem/epic " + path + "/FindItem/legend:ParticleSystem", path + ".isMyInven=" + mine, path + "/BG.onClick=" + path + "#OnClickItem" };
		}

		/// <summary>
		/// This order sets both the order in which the picker's alert nodes are listed and the
		/// order of alertEntryList. Each name is used as a node name and also as its literal
		/// alertType value.
		/// </summary>
		static readonly string[] TeamAlerts = { "Help", "Enemy", "Monster", "RunAway" };

		/// <summary>
		/// Must stay below TeamAlerts: static fields initialize in textual order within a file, and
		/// SelectMany over a still-null TeamAlerts would throw while the class initializes.
		/// MyTeamAlert holds two alert entries, Alert_01 and Alert_02, built from the same node
		/// set.
		/// </summary>
		static readonly Dictionary<string, string[]> TeamPrefabs = new Dictionary<string, string[]>
		{
			{ "PanelTeamStatus", new[] { ":PanelTeamStatus,UIPanel", "TeamStatusSender:TeamStatusSender" }
				.Concat(TeamPlayerRow("Player_0", "TeamPlayerStatusViewEntry")).Concat(TeamPlayerRow("Player_1", "TeamPlayerStatusViewEntry")).Append(".playerViewEntries=Player_0 Player_1").ToArray() },
			{ "PanelAllTeamPlayers", new[] { ":PanelAllTeamPlayers,UIPanel", "MyTeamAlert<MyTeamAlert", ".myTeamAlert=MyTeamAlert",
				"CloseBg:UISprite", ".closeBg=CloseBg", "ItemToolTip!:ItemToolTip", "ItemToolTip/Name ItemToolTip/Desc:UILabel", "ItemToolTip.itemName=ItemToolTip/Name", "ItemToolTip.itemDesc=ItemToolTip/Desc",
				".itemTooltip=ItemToolTip", "TeamInventory:TeamInventory", ".teamInventory=TeamInventory",
				"Toggle:UISprite,BoxCollider2D,UIEventTrigger", "Toggle.onPress=#OnClickDownToggle", "Toggle.onRelease=#OnClickUpToggle", ".toggle=Toggle",
				"TeamMessage!:PanelSelectTeamAlert", ".teamMassgae=TeamMessage", "TeamMessage/Cancel:UISprite", ".selectedCancel=TeamMessage/Cancel" }
				.Concat(TeamAlerts.SelectMany(a => new[] { "TeamMessage/" + a + ":SelectTeamAlertEntry,UISprite", "TeamMessage/" + a + "/Label:UILabel",
					"TeamMessage/" + a + ".desc=TeamMessage/" + a + "/Label", "TeamMessage/" + a + ".alertType=" + a }))
				.Concat(TeamPlayerView("Player_0")).Concat(TeamPlayerView("Player_1"))
				.Concat(TeamBagBox("TeamInventory/Box_0", true)).Concat(TeamBagBox("TeamInventory/Box_1", false)).Concat(TeamBagBox("TeamInventory/Box_2", false))
				.Concat(new[] { ".playerViewEntries=Player_0 Player_1", ".alertEntryList=" + string.Join(" ", TeamAlerts.Select(a => "TeamMessage/" + a)), "TeamInventory.entries=TeamInventory/Box_0 TeamInventory/Box_1 TeamInventory/Box_2" }).ToArray() },
			{ "MyTeamAlert", new[] { ":PanelTeamAlert" }.Concat(new[] { "Alert_01", "Alert_02" }.SelectMany(a => new[] { a + ":FadeControl,UIWidget,TeamAlertEntry", a + "/Label_Desc:UILabel",
				a + "/Sprite_DescBg " + a + "/Sprite_Arrow", a + "/Assist " + a + "/Kill:Animator", a + ".desc=" + a + "/Label_Desc", a + ".descBg=" + a + "/Sprite_DescBg",
				a + ".arrow=" + a + "/Sprite_Arrow", a + ".assist=" + a + "/Assist", a + ".kill=" + a + "/Kill" })).Concat(new[] { ".alertEntries=Alert_01 Alert_02" }).ToArray() },
		};
	}
}
