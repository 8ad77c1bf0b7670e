/*
 * Holds the whole shared team inventory after a change.
 */
namespace BlackSurvival.Model
{
    public class UpdateTeamInventoryResultNoti
    {
        public TeamInventory teamInventory;
    }
}
