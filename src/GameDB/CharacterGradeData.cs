/// <summary>
/// 실험체 등급 (GameDB characterGrade 테이블의 한 행, 순서가 등급): 다음 등급까지 필요한 적응도.
/// </summary>
public class CharacterGradeData
{
    public int p_maxExp { get; set; }
}
