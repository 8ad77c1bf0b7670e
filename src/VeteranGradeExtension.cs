/*
 * Turns a VeteranGrade into display text, a color-tagged label and sprite names by editing its
 * enum name.
 */
using BlackSurvival.Model;

/// <summary>
/// 무기 숙련 등급: 글자(E+ ~ SS) 와 숫자 단계.
/// </summary>
public static class VeteranGradeExtension
{
    public static string GetName(this VeteranGrade grade)
    {
        // NONE shows "-"; a member named A_PLUS would show "A+".
        return grade == VeteranGrade.NONE ? "-" : grade.ToString().Replace("_PLUS", "+");
    }

    public static string GetColorName(this VeteranGrade grade)
    {
        // Grades from SS upward get a different color tag.
        return string.Format("[{0}]{1}[-]", grade >= VeteranGrade.SS ? "FFD700" : "FFFFFF", grade.GetName());
    }

    public static string GetMainRankSprName(this VeteranGrade grade)
    {
        // The part before the first underscore: A_PLUS gives MasteryRank_A and SS gives
        // MasteryRank_SS.
        return "MasteryRank_" + grade.ToString().Split('_')[0];
    }

    public static string GetSubRankSprName(this VeteranGrade grade)
    {
        return grade.ToString().EndsWith("_PLUS") ? "MasteryRank_Plus" : string.Empty;
    }
}
