/*
 * Holds only an enemy nickname for a system shutdown notice.
 */
namespace BlackSurvival.Model
{
    public class SystemShutDownInfo
    {
        public string enemyNickname;
    }
}
