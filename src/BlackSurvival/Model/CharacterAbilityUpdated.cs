/*
 * Pairs two CharacterAbility snapshots carried by one update notice.
 */
namespace BlackSurvival.Model
{
    public class CharacterAbilityUpdated
    {
        public CharacterAbility characterAbility;
        public CharacterAbility characterStatUpdate;
    }
}
