/// <summary>
/// 랜턴 상품 (GameDB lantern 테이블의 한 행). p_texture 는 랜턴 그림 이름.
/// </summary>
public class LanternType
{
    public string p_texture { get; set; }
}
