/*
 * Maps a grade string to UI colors: SS and S give gold, A gives purple, and every other grade,
 * including null, gives blue.
 */
using UnityEngine;

namespace BlackSurvival.Model
{
    // 룰렛 보상 등급 (SS, S, A, B ...) 과 중복 시 주는 크레딧
    public class RouletteGoodsGradeData
    {
        public string grade;
        public int credit;

        public Color GetBorderColor()
        {
            switch (grade)
            {
                case "SS":
                case "S":
                    return new Color(1f, 0.8f, 0.25f);
                case "A":
                    return new Color(0.75f, 0.45f, 1f);
                default:
                    return new Color(0.35f, 0.65f, 1f);
            }
        }

        public Color32 GetLabelColor()
        {
            // The Color converts to Color32 implicitly, so each channel becomes a byte from 0 to
            // 255.
            return GetBorderColor();
        }

        public Color GetGlowColor()
        {
            Color color = GetBorderColor();
            // Same color as the border, at half alpha.
            color.a = 0.5f;
            return color;
        }
    }
}
