/*
 * Keeps the scene GameObject and skill id, fixed at construction, for subclasses to read.
 */
using UnityEngine;

namespace BlackSurvival.Game
{
    // 스킬 하나의 연출 오브젝트.
    public class EffectObject
    {
        protected readonly GameObject gameObject;
        protected readonly int skillId;

        public EffectObject(GameObject gameObject, int skillId)
        {
            this.gameObject = gameObject;
            this.skillId = skillId;
        }
    }
}
