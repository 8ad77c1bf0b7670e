/*
 * Wraps a single StatusEffect in its own message object.
 */
namespace BlackSurvival.Model
{
    public class StatusEffectStatus
    {
        public StatusEffect statusEffect;
    }
}
