/// <summary>
/// 캐릭터 보이스 상품 (GameDB characterVoice 테이블의 한 행). p_type 은 상품의 subType.
/// </summary>
public class CharacterVoiceType
{
    public string p_type { get; set; }
    public int p_skinCode { get; set; }
    public string p_soundName { get; set; }
}
