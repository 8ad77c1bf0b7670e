/*
 * Holds only the experience gained from a time trail.
 */
namespace BlackSurvival.Model
{
    public class TimeTrailResult
    {
        public float exp;
    }
}
