/// <summary>
/// 독백 상품 (GameDB monologue 테이블의 한 행): 캐릭터의 목소리로 하는 안내 음성.
/// </summary>
public class MonologueType : AnnounceType
{
    public int p_characterClass { get; set; }
    public int p_characterSkinType { get; set; }
}
