/// <summary>
/// 안내 음성 상품 (GameDB announce 테이블의 한 행). p_type 은 상품의 subType, p_texture 는 FMOD 이벤트 경로의 이름.
/// </summary>
public class AnnounceType
{
    public string p_type { get; set; }
    public string p_texture { get; set; }
}
