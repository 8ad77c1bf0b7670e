/*
 * Carries a debuff as a raw int index together with an effect flag and a damage value. Index casts
 * the int to the nested enum, where 0 is BEAR_30 and 5 is WICKLINE_70; any other int casts without
 * error to an unnamed value.
 */
namespace BlackSurvival.Model
{
    // 야생동물이 건 디버프
    public class MonsterDebuffResult
    {
        public enum MonsterDebuff
        {
            BEAR_30,
            BEAR_70,
            GORILLA_30,
            GORILLA_70,
            WICKLINE_30,
            WICKLINE_70,
        }

        public int index;
        public bool isShowEffect;
        public float damage;

        public MonsterDebuff Index
        {
            get { return (MonsterDebuff)index; }
        }
    }
}
