/// <summary>
/// 로비 배경 음악 상품 (GameDB bgm 테이블의 한 행). p_fileName 은 FMOD 이벤트 이름.
/// </summary>
public class BgmType
{
    public string p_fileName { get; set; }
}
