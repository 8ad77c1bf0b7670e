/*
 * Chooses, from a skill's id, the CharacterSkillContext subclass that carries that skill's extra
 * usability rules or behavior, so callers get the right type from a single SkillData. The id is
 * cast to the Skill enum. Solo and team ids that share a rule set share a case, and any id without
 * a case gets the plain base context.
 */
using BlackSurvival.Model;

public class CharacterSkillContextFactory
{
    /// <summary>
    /// Each call builds a new context. The base constructor subscribes to IngameProgress and battle
    /// events, so the Ingame and IngameProgress singletons must already exist.
    /// </summary>
    public static CharacterSkillContext Create( SkillData skillData )
    {
        // Casting an int to an enum never throws, so an id with no matching Skill member simply
        // reaches default.
        switch ( (Skill)skillData.skillId )
        {
            // Stacked labels make both ids build the same class; for example, DOGFIGHT and
            // DONATION both get FirstContact.
            case Skill.DOGFIGHT:
            case Skill.DONATION:                    return new CharacterSkillContext_FirstContact( skillData );
            case Skill.BREAKING_BALL:               return new CharacterSkillContext_AttractBall( skillData );
            case Skill.DESPERATE_THROW:
            case Skill.DESPERATE_THROW_TEAM:        return new CharacterSkillContext_Throw( skillData );
            case Skill.FISHING:
            case Skill.FISHING_TEAM:                return new CharacterSkillContext_Fishing( skillData );
            case Skill.DOUBLE_SHOT:                 return new CharacterSkillContext_DoubleBarreled( skillData );
            case Skill.REVENGE_PLOT:                return new CharacterSkillContext_RevengePlay( skillData );
            case Skill.ACTIVATE_TURRET:
            case Skill.ACTIVATE_TURRET_TEAM:        return new CharacterSkillContext_Drone( skillData );
            case Skill.PEACEMAKER:
            case Skill.PEACEMAKER_TEAM:             return new CharacterSkillContext_FieldMinimapPeaceZone( skillData );
            case Skill.NO_EXCAVATION:
            case Skill.ARSON:                       return new CharacterSkillContext_FieldMinimapPublic( skillData );
            // Unlike most solo and team pairs, EYE_OF_AZRAEL and EYE_OF_AZRAEL_TEAM map to
            // different classes, and so do SOLITUDE_ARTIST and SOLITUDE_ARTIST_TEAM.
            case Skill.EYE_OF_AZRAEL:               return new CharacterSkillContext_FieldMinimap( skillData );
            case Skill.LEGSHOT:
            case Skill.ROZZI_COMBAT:                return new CharacterSkillContext_MissileWeapon( skillData );
            case Skill.RELEASE:                     return new CharacterSkillContext_PassiveReference( skillData );
            case Skill.KEEP_PAIN:                   return new CharacterSkillContext_KeepPain( skillData );
            case Skill.PROMOTION:                   return new CharacterSkillContext_Promotion( skillData );
            case Skill.TIME_TRAIL:
            case Skill.TIME_TRAIL_TEAM:             return new CharacterSkillContext_TimeTrail( skillData );
            case Skill.HAUTE_COUTURE:                   return new CharacterSkillContext_HauteCoutue(skillData);
            case Skill.EYE_OF_AZRAEL_TEAM:          return new CharacterSkillContext_OpenMapSkill( skillData );
            // CLAIRVOYANCE and its team id share MonsterLocation, just as the TIME_TRAIL,
            // PEACEMAKER, ACTIVATE_TURRET, FISHING and DESPERATE_THROW pairs each share one class.
            case Skill.CLAIRVOYANCE:
            case Skill.CLAIRVOYANCE_TEAM:           return new CharacterSkillContext_MonsterLocation( skillData );
            case Skill.ADJUSTING:                   return new CharacterSkillContext_Adjusting( skillData );
            case Skill.HOT_BLOODED_COMBO:           return new CharacterSkillContext_HotBloodCombination( skillData );
            case Skill.SILENT_CLEANER:              return new CharacterSkillContext_SilentCleaner( skillData );
            case Skill.FINDBULLET:                  return new CharacterSkillContext_Bullet_Refill( skillData );
            case Skill.FINDARROW:                   return new CharacterSkillContext_Arrow_Refill( skillData );
            case Skill.FINDBREAD:                   return new CharacterSkillContext_FindBread( skillData );
            case Skill.LEE_HUAZI:                   return new CharacterSkillContext_LeeHuazi( skillData );
            case Skill.CHANGE_GAUGE:                return new CharacterSkillContext_UseStamina( skillData );
            case Skill.JUSTICE:                     return new CharacterSkillContext_Justice( skillData );
            case Skill.SOLITUDE_ARTIST:             return new CharacterSkillContext_ArtisticMaterial( skillData );
            case Skill.SOLITUDE_ARTIST_TEAM:        return new CharacterSkillContext_ArtisticMaterial_Parent( skillData );
            case Skill.SCAPEGOAT:                   return new CharacterSkillContext_UseHealth( skillData );
            case Skill.STUNT_ACTION:                return new CharacterSkillContext_StuntAction( skillData );
            case Skill.HIDE_AND_SEEK:               return new CharacterSkillContext_HideAndSeek( skillData );
            case Skill.CALL_OF_CADMUS:              return new CharacterSkillContext_CallOfCadmus( skillData );
            case Skill.BLOODY_HANDS:                return new CharacterSkillContext_BloodyHands( skillData );
            case Skill.MARIONETTE:                  return new CharacterSkillContext_Marionette( skillData );
            // Default case: only the shared checks in CharacterSkillContext.CheckEnable apply,
            // with no extra rules.
            default:                                return new CharacterSkillContext( skillData );
        }
    }
}
