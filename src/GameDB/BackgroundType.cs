/// <summary>
/// 연구실 배경 상품 (GameDB background 테이블의 한 행). p_hasFurniture: 가구를 놓을 수 있는 배경.
/// </summary>
public class BackgroundType
{
    public string p_type { get; set; }
    public bool p_hasFurniture { get; set; }
}
