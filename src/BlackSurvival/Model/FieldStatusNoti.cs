/*
 * Wraps one FieldStatusSet, either passed to the constructor or left null by the parameterless
 * constructor.
 */
namespace BlackSurvival.Model
{
    // 구역 효과가 켜지거나 꺼짐
    public class FieldStatusNoti
    {
        public FieldStatusSet fieldStatusSet;

        public FieldStatusNoti()
        {
        }

        public FieldStatusNoti(FieldStatusSet fieldStatusSet)
        {
            this.fieldStatusSet = fieldStatusSet;
        }
    }
}
