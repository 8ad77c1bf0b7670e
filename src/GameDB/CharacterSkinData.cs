/// <summary>
/// 캐릭터 스킨 (GameDB characterSkin 테이블의 한 행).
/// </summary>
public class CharacterSkinData
{
    /// <summary>
    /// IsSkinGradeOverCommon compares these values numerically, so their declaration order sets the
    /// grade ranking.
    /// </summary>
    public enum AcE_GRADE
    {
        None,
        UNKNOWN,
        DEFAULT,
        Uncommon
    }

    public int p_skinCode { get; set; }
    public int p_characterClass { get; set; }
    public int p_parentSkin { get; set; }
    public AcE_GRADE p_grade { get; set; }
    public AcE_GRADE p_gradeLive2D { get; set; }
    public bool p_existLive2D { get; set; }
    public float p_ingamePivotX { get; set; }
    public float p_ingamePivotY { get; set; }
    /// <summary>
    /// Scale defaults to 1 when the row leaves it out.
    /// </summary>
    public float p_ingameScaleX { get; set; } = 1f;
    public float p_live2DX { get; set; }
    public float p_live2DY { get; set; }
    public float p_live2DScale { get; set; } = 1f;

    /// <summary>
    /// Has no setter, so it is worked out on each read through GameDB.character rather than taken
    /// from the row.
    /// </summary>
    public bool p_defaultSkin
    {
        get { return GameDB.character.IsDefaultSkin(p_skinCode); }
    }
}
