/*
 * Wraps the EnemyInfomation of a teammate who took damage.
 */
namespace BlackSurvival.Model
{
    public class DamagedTeamPlayerNoti
    {
        public EnemyInfomation damagedTeamPlayer;
    }
}
