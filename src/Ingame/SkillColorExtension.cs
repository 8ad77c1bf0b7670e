/*
 * Maps a skill color to its frame tint. RED and GREEN get fixed colors, and every other value
 * falls back to blue.
 */
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 스킬 아이콘 테두리 색.
/// </summary>
public static class SkillColorExtension
{
    public static Color GetColor(this SkillColor skillColor)
    {
        switch (skillColor)
        {
            case SkillColor.RED: return new Color(1f, 0.3f, 0.3f, 1f);
            case SkillColor.GREEN: return new Color(0.3f, 1f, 0.4f, 1f);
            default: return new Color(0.3f, 0.6f, 1f, 1f);
        }
    }
}
