/*
 * Holds one set of stats deserialized from a row and converts them to a CharacterAbility. The Max
 * properties scan every ability entry of every character in GameDB.character on each read, so the
 * result does not depend on the instance.
 */
using System.Linq;
using BlackSurvival.Model;

/// <summary>
/// 캐릭터 능력치 (CharacterClassData.ability: 0 은 전 등급 공통, 1~5 는 등급별).
/// </summary>
public class CharacterStat
{
    public int offence;
    public int defence;
    public int health;
    public int maxHealth;
    public int stamina;
    public int maxStamina;
    public float punchFamiliarity;
    public float bladeFamiliarity;
    public float stabFamiliarity;
    public float bluntFamiliarity;
    public float throwFamiliarity;
    public float bowFamiliarity;
    public float gunFamiliarity;
    public float additionalFamiliarity;

    // 능력치 막대의 최대값: 모든 캐릭터 중 가장 높은 값.
    public int MaxOffence { get { return Max(x => x.offence); } }
    public int MaxDefence { get { return Max(x => x.defence); } }
    public int MaxHeath { get { return Max(x => x.maxHealth); } }
    public int MaxStamina { get { return Max(x => x.maxStamina); } }

    private static int Max(System.Func<CharacterStat, int> value)
    {
        // Enumerable.Max throws when the sequence has no ability entries at all.
        return GameDB.character.characters.SelectMany(x => x.ability).Max(value);
    }

    public CharacterAbility CreateCharacterAbility()
    {
        CharacterAbility ability = new CharacterAbility();
        ability.offence = offence;
        ability.defence = defence;
        ability.health = health;
        ability.maxHealth = maxHealth;
        // The new ability starts with inherentMaxHealth equal to maxHealth. Familiarity fields are
        // not copied.
        ability.inherentMaxHealth = maxHealth;
        ability.stamina = stamina;
        ability.maxStamina = maxStamina;
        return ability;
    }
}
