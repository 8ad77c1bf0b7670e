using System.Linq;
using GameServer;
using Newtonsoft.Json.Linq;
using Xunit;

public class J46_FieldSkillTests
{
	const string Panel = "FieldSkillPanel/";

	// The player searches its area and takes the item the first frame shows, then closes the popup.
	static MatchItem Found(MatchState match, MatchPlayer me, int item)
	{
		Play.Press("Basic/SearchCollider");
		Play.Until(() => Ingame_Panel<Ingame_ItemPopup>.inst.IsOpened(), 5 * Play.Second);
		MatchItem found = match.FieldItems[me.FieldType].First();
		Assert.Equal(item, found.Item);
		Play.Press("Ingame_ItemPopup/ItemFrame_01");
		Play.Press("Ingame_ItemPopup/ItemFrame_01/Info/Btn_Get");
		Play.Until(() => me.Inventory.Contains(found));
		Play.Wait(0.5f);
		Play.Press("Ingame_ItemPopup/Btn_Close");
		Play.Until(() => !Ingame_Panel<Ingame_ItemPopup>.inst.IsOpened());
		return found;
	}

	[Fact]
	public void TheTurretSetsATrapOfTheBagInTheNearAreaPickedOnTheMap()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			// A trap lies in the alley.
			MatchItem trap = Found(match, me, 501);

			// The panel offers the bag's traps and the areas here and near.
			Play.Press("Basic/FieldCommand/Skill");
			Play.Until(() => Play.Shown(Panel + "Robot") != null);
			Assert.Equal(LocalizationDB.Dynamic("Skill/Name/1"), Play.Text(Panel + "Label_Title"));
			Assert.Contains(LocalizationDB.Dynamic("Item/Name/501"), Play.Text(Panel + "Robot/Items/Item_0/Name"));
			Assert.Null(Play.Shown(Panel + "Robot/Items/Item_1"));
			Assert.NotNull(Play.Shown(Panel + "Minimap/MapAll/Lumia/14"));
			Assert.NotNull(Play.Shown(Panel + "Minimap/MapAll/Lumia/26"));
			Assert.Null(Play.Shown(Panel + "Minimap/MapAll/Lumia/18"));

			// Both picked, the turret goes: the trap leaves the bag for the area, and the skill casts then cools down.
			Play.Press(Panel + "Robot/Items/Item_0");
			Assert.NotNull(Play.Shown(Panel + "Robot/Items/Item_0/Selected"));
			Play.Press(Panel + "Minimap/MapAll/Lumia/14");
			Assert.NotNull(Play.Shown(Panel + "Minimap/SelectIcon"));
			Play.Press(Panel + "Robot/Btn_Confirm");
			Play.Until(() => match.Traps.Any(x => x.FieldType == 14 && x.Item == trap && x.Owner == me));
			Assert.DoesNotContain(trap, me.Inventory);
			Assert.Null(Play.Shown(Panel + "Robot"));
			Play.Until(() => me.Skills.TryGetValue(1, out MatchSkill skill) && skill.Cooling, 5 * Play.Second);
			Play.Wait(1.2f);
			Assert.InRange(int.Parse(Play.Text("Basic/FieldCommand/Skill/Label_Cooltime")), 55, 60);
		}
	}

	[Fact]
	public void TheCallOfCadmusRaisesTheSpartoiWeaponOutOfTheBagsDragonTooth()
	{
		using (new Play())
		{
			// Character 2 owned and chosen before the match.
			Play.PlayAs(2);
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			// A Dragon's Tooth lies in the school.
			Play.MoveTo(me, 26);
			MatchItem tooth = Found(match, me, 53010);

			// The panel lists the bag's evolving items, the tooth's child; the server's check lets it be picked, and the
			// pick evolves it.
			Play.Press("Basic/FieldCommand/Skill");
			Play.Until(() => Play.Shown(Panel + "CallOfCadmus") != null);
			Assert.Equal(LocalizationDB.Dynamic("Skill/Name/10"), Play.Text(Panel + "Label_Title"));
			Assert.Equal(LocalizationDB.Dynamic("Item/Name/12001"), Play.Text(Panel + "CallOfCadmus/Items/Item_0/Name"));
			Assert.Null(Play.Shown(Panel + "CallOfCadmus/Items/Item_1"));
			Play.Until(() => Play.Shown<ArchTweenButton>(Panel + "CallOfCadmus/Items/Item_0/Btn_Select").isColliderEnabled);
			Play.Press(Panel + "CallOfCadmus/Items/Item_0/Btn_Select");
			Play.Until(() => me.Inventory.Any(x => x.Item == 12001));
			Assert.DoesNotContain(tooth, me.Inventory);
			Assert.Null(Play.Shown(Panel + "CallOfCadmus"));
			Assert.True(me.Skills[10].Cooling);
			Play.Wait(1.2f);
			Assert.InRange(int.Parse(Play.Text("Basic/FieldCommand/Skill/Label_Cooltime")), 55, 60);
			Play.Press("Basic/FieldCommand/Skill");
			Assert.Null(Play.Shown(Panel + "CallOfCadmus"));
		}
	}
}
