/*
 * Maps a team to a hex color string and derives Unity colors and a localized name from it. BLUE
 * and RED have fixed codes, and any other value falls back to white. Every Color method parses
 * that same string, so changing one code recolors text and UI together.
 */
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 팀 모드의 팀: 블루와 레드.
/// </summary>
public static class TeamNumberExtension
{
    public static string GetColorCode(this TeamNumber team)
    {
        switch (team)
        {
            case TeamNumber.BLUE: return "4DA6FF";
            case TeamNumber.RED: return "FF4D4D";
            default: return "FFFFFF";
        }
    }

    public static string GetColorActionLog(this TeamNumber team)
    {
        return team.GetColorCode();
    }

    public static Color GetColor(this TeamNumber team)
    {
        // Reads the six hex digits as one integer. For example, "4DA6FF" gives a red byte of 0x4D
        // = 77, and 77/255 ≈ 0.30.
        int rgb = System.Convert.ToInt32(team.GetColorCode(), 16);
        return new Color((rgb >> 16 & 0xFF) / 255f, (rgb >> 8 & 0xFF) / 255f, (rgb & 0xFF) / 255f, 1f);
    }

    public static Color GetColoScore(this TeamNumber team)
    {
        return team.GetColor();
    }

    public static Color GetColorMark(this TeamNumber team)
    {
        return team.GetColor();
    }

    public static string GetTeamName(this TeamNumber team)
    {
        // Any value other than BLUE, including unknown ones, gets the red name key.
        return LocalizationDB.Dynamic(team == TeamNumber.BLUE ? "블루" : "레드");
    }
}
