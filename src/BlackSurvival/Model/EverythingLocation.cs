/*
 * Minimap payload held in public fields only, as lists and number-keyed maps; with no constructor,
 * every collection stays null until assigned.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 미니맵에 표시할 모든 위치 정보
    public class EverythingLocation
    {
        public List<FieldTypeStatus> publicLocation;
        /// <summary>
        /// The only map keyed by a long; every other map uses int keys.
        /// </summary>
        public Dictionary<long, int> corpseLocation;
        public Dictionary<int, int> monsterLocation;
        public List<EnemyInfomation> enemyInformations;
        public Dictionary<int, TimeTrailStatus> fieldTypeAndTimeTrailStatus;
        public Dictionary<int, int> fieldTypeAndCharacterCount;
        public Dictionary<int, int> monsterClassAndFieldType;
        public List<int> artisticMaterial;
        public List<int> hideAndSeekPlaces;
        public Dictionary<int, InstalledDoll> installedDoll;
    }
}
