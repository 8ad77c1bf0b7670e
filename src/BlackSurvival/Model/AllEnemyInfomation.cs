/*
 * Keeps one EnemyInfomation per nickname in a dictionary, and a later set for the same nickname
 * replaces the earlier one. The player's own info is stored the same way. Scouted info can replace
 * an entry but keeps its last encounter. The list methods copy values out, filtered by death or by
 * last field.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 만났던 모든 실험체 (닉네임 -> 정보)
    public class AllEnemyInfomation
    {
        public Dictionary<string, EnemyInfomation> enemyInfos = new Dictionary<string, EnemyInfomation>();

        public EnemyInfomation GetEnemyInfomation(string nickname)
        {
            EnemyInfomation info;
            // A null nickname returns null instead of reaching TryGetValue, which would throw on a
            // null key.
            return nickname != null && enemyInfos.TryGetValue(nickname, out info) ? info : null;
        }

        public void SetEnemyInfomation(EnemyInfomation info)
        {
            // Info without a nickname is dropped without any error, since it has no key.
            if (info == null || info.userNickname == null)
                return;
            enemyInfos[info.userNickname] = info;
        }

        // 정찰로 받은 정보: 마지막으로 만난 시각과 장소는 그대로 둔다
        public void SetEnemyInfoExceptLastEncount(EnemyInfomation info)
        {
            // Info itself must not be null, because its nickname is read here; a null nickname
            // finds nothing and is then dropped by SetEnemyInfomation.
            EnemyInfomation before = GetEnemyInfomation(info.userNickname);
            if (before != null)
            {
                info.lastEncounteredAt = before.lastEncounteredAt;
                info.lastEncounteredFieldType = before.lastEncounteredFieldType;
            }
            SetEnemyInfomation(info);
        }

        public void SetMyInfomation(EnemyInfomation info)
        {
            // Own info shares the same dictionary, so GetEnemies also returns it unless the caller
            // filters it out.
            SetEnemyInfomation(info);
        }

        public List<EnemyInfomation> GetEnemies(bool includeDead)
        {
            List<EnemyInfomation> list = new List<EnemyInfomation>();
            foreach (EnemyInfomation info in enemyInfos.Values)
            {
                if (includeDead || !info.Dead)
                    list.Add(info);
            }
            return list;
        }

        // 그 구역에서 마지막으로 본 살아있는 실험체들
        public List<EnemyInfomation> GetFieldEnemies(int fieldType)
        {
            List<EnemyInfomation> list = new List<EnemyInfomation>();
            foreach (EnemyInfomation info in enemyInfos.Values)
            {
                // Only living entries whose last field equals the one given; for example, someone
                // last seen elsewhere is left out even if scouted here.
                if (!info.Dead && info.lastEncounteredFieldType == fieldType)
                    list.Add(info);
            }
            return list;
        }
    }
}
