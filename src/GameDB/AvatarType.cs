/// <summary>
/// 아바타 상품 (GameDB avatar 테이블의 한 행). p_type 은 상품의 subType.
/// </summary>
public class AvatarType
{
    public int p_code { get; set; }
    public string p_type { get; set; }
}
