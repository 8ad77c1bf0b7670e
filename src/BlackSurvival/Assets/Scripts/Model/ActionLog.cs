/*
 * Wraps a value in a bracketed hex color tag closed by [-], picking the color from ColorType, for
 * colored action-log text.
 */
using UnityEngine;

namespace BlackSurvival.Model
{
    public class ActionLog
    {
        public static string MakeLogColor(ColorType colorType, object param)
        {
            // A null param yields an empty string, so no empty color tag is emitted.
            if (param == null)
            {
                return "";
            }
            switch (colorType)
            {
                case ColorType.Normal:
                    return string.Format("[C9C9C9]{0}[-]", param);

                case ColorType.MonsterName:
                case ColorType.Noun:
                    return string.Format("[FFFFFF]{0}[-]", param);

                case ColorType.CharacterSkillName:
                    return string.Format("[EE82EE]{0}[-]", param);

                case ColorType.ItemSkillName:
                    return string.Format("[E0FFFF]{0}[-]", param);

                case ColorType.UserNickname:
                    return string.Format("[FEE3AC]{0}[-]", param);
                default:
                    break;
            }
            // ColorType values without a case reach here and return the plain text with no tag.
            return param.ToString();
        }
    }
}
