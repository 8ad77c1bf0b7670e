/*
 * Chooses the effect object for a skill id: CALL_OF_CADMUS gets its own standalone subclass, and
 * every other id gets a plain EffectObject.
 */
using BlackSurvival;
using BlackSurvival.Game;
using BlackSurvival.Model;
using UnityEngine;

public class EffectObjectFactory{
    
    public static EffectObject Create(GameObject gameObject, int skillId) {
        var skill = (Skill)skillId;
        switch (skill) {
            case Skill.CALL_OF_CADMUS:
                return new CallOfCadmus_StandaloneEffectObject(gameObject, skillId);
            default:
                return new EffectObject(gameObject, skillId);
        }
    }
}
