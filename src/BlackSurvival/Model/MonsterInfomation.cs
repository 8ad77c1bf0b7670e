/*
 * Holds an encountered monster's class code, its health values and maximum health, and its drop
 * info.
 */
namespace BlackSurvival.Model
{
    // 마주친 야생동물 정보
    public class MonsterInfomation
    {
        public int monsterClass;
        public float health;
        public float sigendHealth;
        public float maxHealth;
        public DropItemInfo dropItemInfo;
    }
}
