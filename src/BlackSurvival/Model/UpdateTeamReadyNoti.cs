/*
 * Holds one user's ready flag, keyed by user number.
 */
namespace BlackSurvival.Model
{
    public class UpdateTeamReadyNoti
    {
        public long userNumber;
        public bool isReady;
    }
}
