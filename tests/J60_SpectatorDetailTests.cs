using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

public class J60_SpectatorDetailTests
{
	const string Detail = "SpectatorDetailPanel/";

	[Fact]
	public void TheDetailShowsTheWatchedPlayerAndTheBlowItTakes()
	{
		using (new Play())
		{
			Play.ObserverRoom();
			OtherPlayer[] others = Play.Watch(2);
			MatchState match = Play.Me.match;
			MatchPlayer watched = match.Players[0], rival = match.Players[1];

			Play.Wait(1);
			Play.Press("SpectateCommonUI/Btn_Toggle");
			Play.Until(() => Play.Shown("SpectatorDefaultPanel") == null);
			Assert.Equal(LocalizationDB.Dynamic("SB_OM_009"), Play.Text("SpectateCommonUI/Btn_Toggle/Label"));
			Assert.Equal(watched.Nickname, Play.Text(Detail + "PlayerUI/Profile/Nickname"));
			Assert.Equal("100 / 100", Play.Text(Detail + "PlayerUI/Profile/ST/Label_Point"));
			Assert.Equal("ItemIcon_" + watched.Equipment[MatchState.WEAPON].Item, Play.Shown<UITexture>(Detail + "PlayerUI/Equip/Slot (0)/Texture").mainTexture.name);
			Assert.Equal("x" + watched.Inventory[0].Quantity, Play.Text(Detail + "PlayerUI/Inven/Slot (0)/Label"));
			Assert.Equal(rival.Nickname, Play.Text(Detail + "AllPlayerUI/Player_2/Frame/Nickname"));
			Assert.Equal("CharFull_" + watched.Character["activeCharacterSkinType"], Play.Shown<UITexture>(Detail + "Center/Target/Skin/Texture_Skin").mainTexture.name);

			// The rival comes into the watched player's area and strikes: the fight view shows the blow with the rival's weapon,
			// the profile the health it leaves (the server's, or more while the log has not caught up).
			others[1].GoTo(watched.FieldType);
			others[1].Strike();
			string mark = Detail + "Center/Target/ActionPanel/DamageMark/Damage";
			Play.Until(() => Play.Shown(mark) != null, 30 * Play.Second);
			int blow = (int)(watched.MaxHealth - watched.Health);
			Assert.Equal(blow.ToString(), Play.Text(mark));
			int health = int.Parse(Play.Text(Detail + "PlayerUI/Profile/HP/Label_Point").Replace(" / 100", ""));
			Assert.True(health < 100 && (100 - health) % blow == 0 && watched.Health <= health, health + " / 100");
			int fx = System.Array.IndexOf(new[] { "BLUNT", "BOW", "BLADE", "GUN", "PUNCH", "STAB", "THROW" }, rival.HeldWeaponType);
			Play.Until(() => Play.Shown<ParticleSystem>(Detail + "Center/Target/Fx/Fx_" + fx).isPlaying, Play.Second);
			Assert.Equal(watched.FieldType, rival.FieldType);
		}
	}

	// Another player dies while the one watched lives (and outlasts them): the dead one's icon shows it, and the watched
	// player's picture stays in colour.
	[Fact]
	public void AnotherPlayersDeathLeavesTheWatchedPlayerInColour()
	{
		using (new Play())
		{
			Play.ObserverRoom();
			OtherPlayer[] others = Play.Watch(3);
			MatchState match = Play.Me.match;
			MatchPlayer watched = match.Players[1];

			Play.Wait(1);
			Play.Press("SpectateCommonUI/Btn_Toggle");
			Play.Until(() => Play.Shown("SpectatorDefaultPanel") == null);
			Play.Press(Detail + "AllPlayerUI/Player_2");
			Play.Until(() => Play.Text(Detail + "PlayerUI/Profile/Nickname") == watched.Nickname);
			OtherPlayer.FightItOut(others[0], others[2]);
			int dead = match.Players.FindIndex(x => x.Dead) + 1;
			Play.Until(() => Play.Shown(Detail + "AllPlayerUI/Player_" + dead + "/Frame/HpStatus") == null, 30 * Play.Second);
			Assert.False(watched.Dead);
			Assert.False(Play.Shown<SkinRenderer>(Detail + "Center/Target/Skin").IsGrayScale());
		}
	}
}
