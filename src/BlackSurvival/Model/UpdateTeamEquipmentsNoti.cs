/*
 * Holds a teammate's equipment change, keyed by nickname, with weapon type and grade.
 */
namespace BlackSurvival.Model
{
    public class UpdateTeamEquipmentsNoti
    {
        public string nickName;
        public Equipments equipments;
        public int weaponType;
        public VeteranGrade veteranGrade;
    }
}
