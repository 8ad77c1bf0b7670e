using UnityEngine;

/// <summary>
/// 독백 상품 (GameDB monologue 테이블의 한 행). p_type 은 상품의 subType.
/// </summary>
public class MonologueType
{
    public string p_type { get; set; }
    public int p_characterClass { get; set; }
    public int p_characterSkinType { get; set; }

    public Texture2D p_texture
    {
        get { return Resources.Load<Texture2D>("Monologue_" + p_type); }
    }
}
