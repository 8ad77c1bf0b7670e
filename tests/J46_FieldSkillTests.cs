using System.Linq;
using GameServer;
using Xunit;

public class J46_FieldSkillTests
{
	const string Panel = "FieldSkillPanel/";

	[Fact]
	public void TheTurretSetsATrapOfTheBagInTheNearAreaPickedOnTheMap()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			// A trap in the bag (as a test hook puts it); a change of stance brings the bag to the HUD.
			MatchItem trap = match.NewItem(501, 1);
			me.Inventory.Add(trap);
			Play.Press("Basic/FieldCommand/Button_03");
			Play.Until(() => me.Stance == 2);
			Play.Wait(0.5f);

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
}
