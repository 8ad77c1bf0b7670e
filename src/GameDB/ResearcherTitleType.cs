/// <summary>
/// 연구원 칭호 상품 (GameDB researcherTitle 테이블의 한 행). p_texture 는 칭호 아이콘 스프라이트.
/// </summary>
public class ResearcherTitleType
{
    public int p_code { get; set; }
    public string p_texture { get; set; }

    public string GetTitleLabelSpriteName()
    {
        return p_texture + "_Label";
    }
}
