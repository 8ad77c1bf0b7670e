/*
 * Wraps one Monster placed in a field.
 */
namespace BlackSurvival.Model
{
    public class FieldMonster
    {
        public Monster monster;
    }
}
