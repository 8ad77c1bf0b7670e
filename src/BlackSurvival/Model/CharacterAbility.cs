/*
 * Holds a character's in-game stats, refreshed in place from an UpdateInfoSet; death is read from
 * health alone.
 */
using BlackSurvival.Model.Spectator;

namespace BlackSurvival.Model
{
    // 게임 중 실험체의 능력치
    public class CharacterAbility
    {
        public int level;
        public float exp;
        public float health;
        public float maxHealth;
        public float inherentMaxHealth;
        public float stamina;
        public float maxStamina;
        public float offence;
        public float defence;
        public bool isAlreadyUsed;

        public bool isDead
        {
            // Health of 0 or below counts as dead, whatever any status enum says.
            get { return health <= 0f; }
        }

        /// <summary>
        /// inherentMaxHealth and isAlreadyUsed are not copied, so they keep their earlier values.
        /// </summary>
        public void UpdateAbility(UpdateInfoSet info)
        {
            level = info.level;
            exp = info.exp;
            health = info.health;
            maxHealth = info.maxHealth;
            stamina = info.stamina;
            maxStamina = info.maxStamina;
            offence = info.offence;
            defence = info.defence;
        }
    }
}
