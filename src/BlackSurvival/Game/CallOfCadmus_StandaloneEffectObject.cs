using UnityEngine;

namespace BlackSurvival.Game
{
    // 카드모스의 부름: 필드와 따로 떨어져 재생되는 연출.
    public class CallOfCadmus_StandaloneEffectObject : EffectObject
    {
        public CallOfCadmus_StandaloneEffectObject(GameObject gameObject, int skillId) : base(gameObject, skillId)
        {
        }
    }
}
