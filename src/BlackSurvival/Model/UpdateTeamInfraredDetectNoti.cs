/*
 * Holds a team notice whose only payload is a list of place numbers.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 적외선 감지된 구역들
    public class UpdateTeamInfraredDetectNoti
    {
        public List<int> infraredDetectPlaces;
    }
}
