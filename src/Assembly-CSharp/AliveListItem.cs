/*
 * List row for one player that shows status colors, a mute toggle, a last-seen label and a slayer
 * tag. Init finds the child widgets and subscribes MuteUpdate to mute changes; OnDestroy removes
 * that subscription. The enemy overload of SetInfo fills all four parts from the enemy record and
 * the play mode, while the player overload hides them. SetMuteButton binds the click handler to a
 * nickname. MuteUpdate redraws the button from the player's current mute list, so the row follows
 * mute changes made elsewhere.
 */
using BlackSurvival.Model;
using System;
using Console = ArchExtension.Console;
using UnityEngine;

public class AliveListItem : PlayerListItem
{
	protected override void Init()
	{
		base.Init();
		this.muteIcon = AcGameObject.FindComponent<UISprite>(base.transform, "Mute_Icon");
		this.muteButton = AcGameObject.FindComponent<ArchTweenButton>(this.muteIcon.transform, "Mute_Button");
		this.lbLastTime = AcGameObject.FindComponent<UILabel>(base.transform, "Label_Time");
		this.tagSlayer = base.transform.Find("tagSlayer").gameObject;
		this.currentNick = string.Empty;
		if (Ingame.inst != null)
		{
			Ingame.inst.eventManager.OnMuteUpdate += this.MuteUpdate;
		}
	}

	private void MuteUpdate()
	{
		// A muted user shows the off sprite with a grayscale button turned 180 degrees; an unmuted
		// user gets the rotation reset and the on sprite.
		bool flag = Ingame.inst.player.IsMuteUser(this.currentNick);
		this.muteButton.GrayScale(flag, false);
		if (flag)
		{
			this.muteButton.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
			this.muteIcon.spriteName = "Ingame_Chat_Icon_Off";
		}
		else
		{
			this.muteButton.transform.rotation = Quaternion.identity;
			this.muteIcon.spriteName = "Ingame_Chat_Icon_On";
		}
	}

	private void OnDestroy()
	{
		if (Ingame.inst != null)
		{
			Ingame.inst.eventManager.OnMuteUpdate -= this.MuteUpdate;
		}
	}

	protected override void InitConfig()
	{
		base.InitConfig();
		this.lbLastTime.color = GlobalConfig.color32_AliveList_Init;
	}

	public override void SetInfo(EnemyInfomation enemy)
	{
		base.SetInfo(enemy);
		this.SetMuteButton(enemy.userNickname, Ingame.inst.game.PlayMode, Ingame.inst.player.IsMuteUser(enemy.userNickname));
		this.SetLabelMeetInfo(enemy.userNickname, enemy.GetLastTime(), this.ShowMap, enemy.Dead);
		this.SetSlayer(enemy.isSlayer);
	}

	public override void SetInfo(PlayerInformation player)
	{
		base.SetInfo(player);
		this.muteIcon.gameObject.SetActive(false);
		this.muteButton.gameObject.SetActive(false);
		this.lbLastTime.text = string.Empty;
		this.tagSlayer.SetActive(false);
	}

	protected override void SetAliveList(bool _Dead)
	{
		// Dead rows use the first alive-list color for text and portrait and the second for the
		// background, gray out the potential icon and its first child, and hide the last-seen text
		// and mute icon. Alive rows restore the initial colors and white.
		if (_Dead)
		{
			this.UserName.color = GlobalConfig.color32_AliveList_1;
			this.UserLevel.color = GlobalConfig.color32_AliveList_1;
			this.KillCount.color = GlobalConfig.color32_AliveList_1;
			this.deadCount.color = GlobalConfig.color32_AliveList_1;
			this.assistCount.color = GlobalConfig.color32_AliveList_1;
			this.lbLastTime.color = GlobalConfig.color32_AliveList_1;
			this.Img.color = GlobalConfig.color32_AliveList_1;
			this.Img_BG.color = GlobalConfig.color32_AliveList_2;
			this.lbLastTime.text = string.Empty;
			this.muteIcon.gameObject.SetActive(false);
			this.potentialIcon.color = Color.gray;
			this.potentialIcon.transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
		}
		else
		{
			this.UserName.color = GlobalConfig.color32_AliveList_Init;
			this.UserLevel.color = GlobalConfig.color32_AliveList_Init;
			this.KillCount.color = GlobalConfig.color32_AliveList_Init;
			this.deadCount.color = GlobalConfig.color32_AliveList_Init;
			this.assistCount.color = GlobalConfig.color32_AliveList_Init;
			this.lbLastTime.color = GlobalConfig.color32_AliveList_Init;
			this.Img.color = Color.white;
			this.Img_BG.color = GlobalConfig.color32_AliveList_Init;
			this.muteIcon.gameObject.SetActive(true);
			this.potentialIcon.color = Color.white;
			this.potentialIcon.transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
		}
	}

	private void SetMuteButton(string nick, PlayMode mode, bool isEnabled)
	{
		// In team modes the mute controls are hidden and no callback is bound; currentNick is left
		// as it was.
		if (PlayModeExtension.IsTeamMode(mode))
		{
			this.muteIcon.gameObject.SetActive(false);
			this.muteButton.gameObject.SetActive(false);
			return;
		}
		// The callback is rebuilt only when the nickname changes, so repeated SetInfo calls for
		// the same player keep a single handler.
		if (this.currentNick != nick)
		{
			this.currentNick = nick;
			this.muteButton.SetClickCallback(new EventDelegate(delegate()
			{
				// The mute state is checked at click time, not at bind time: 2 is sent for a
				// currently muted nick and 1 otherwise.
				int num = Ingame.inst.player.IsMuteUser(nick) ? 2 : 1;
				if (num != 0)
				{
					Ingame_Socket.Instance.MuteChat(nick, num);
				}
			}));
		}
		this.MuteUpdate();
	}

	private void SetLabelMeetInfo(string nickName, int _Time, string pLabel, bool isDead)
	{
		// Checks run in this order: dead rows show nothing; a null, empty or literal "null" map
		// label uses the never-met text; the local player's own row and, in team modes, teammates
		// show the bare label; anyone else gets a relative time.
		if (isDead)
		{
			this.lbLastTime.text = string.Empty;
		}
		else if (pLabel == null || pLabel == "null" || pLabel == string.Empty)
		{
			this.lbLastTime.text = LocalizationDB.Dynamic("만난적없음");
		}
		else if (nickName.Equals(Ingame.inst.player.GetMyNickname()))
		{
			this.lbLastTime.text = pLabel;
		}
		else
		{
			if (PlayModeExtension.IsTeamMode(Ingame.inst.game.PlayMode))
			{
				TeamGameContext teamGameContext = Ingame.inst.game.Casting<TeamGameContext>();
				// If the game cannot be cast to a team context, the label is blanked.
				if (teamGameContext == null)
				{
					this.lbLastTime.text = string.Empty;
					return;
				}
				if (teamGameContext.IsMyTeamPlayer(nickName))
				{
					this.lbLastTime.text = pLabel;
					return;
				}
			}
			// Values under 60 use the first format; otherwise the value is divided by 60 with
			// integer division, so 150 shows 2 with the map label.
			if (_Time < 60)
			{
				this.lbLastTime.text = LocalizationDB.StringFormat("조금전 [{1}]", new object[]
				{
					_Time,
					pLabel
				});
			}
			else
			{
				this.lbLastTime.text = LocalizationDB.StringFormat("{0}분전 [{1}]", new object[]
				{
					_Time / 60,
					pLabel
				});
			}
		}
	}

	public void SetSlayer(bool isOn)
	{
		// The slayer tag can only show in team modes; in any other mode it is hidden whatever isOn
		// says.
		if (PlayModeExtension.IsTeamMode(Ingame.inst.game.PlayMode))
		{
			this.tagSlayer.SetActive(isOn);
			return;
		}
		this.tagSlayer.SetActive(false);
	}

	protected override void ChangeItemTexture(int index, FieldItem item)
	{
		if (item == null)
		{
			return;
		}
		// Only the slot at index is updated, and only when its item code differs from the new one;
		// an index outside the array changes nothing.
		for (int i = 0; i < this.equipments.Length; i++)
		{
			if (i == index && this.equipments[i].GetItemCode() != item.item)
			{
				this.equipments[i].Set(GameDB.item.Find(item.item));
			}
		}
	}

	protected GameObject tagSlayer;

	protected UISprite muteIcon;

	protected ArchTweenButton muteButton;

	protected UILabel lbLastTime;

	protected string currentNick;
}
