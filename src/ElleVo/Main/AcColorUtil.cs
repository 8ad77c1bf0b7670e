/*
 * Keeps shared UI colours as static fields, grouped by screen. Collection states are hex strings,
 * while lobby tags, rank labels and progress bars are Color32 values.
 */
using UnityEngine;

/// <summary>
/// 팔레트 색상
/// </summary>
public static class AcColorUtil
{
    // 컬렉션 -----------------------------------------------------
    public static readonly string COLLECTION_ACTIVE = "FFAE00";
    /// <summary>
    /// The hex values are six digits with no alpha and no leading sign, so any code that reads them
    /// must add those itself.
    /// </summary>
    public static readonly string COLLECTION_DEACTIVE = "A5A5A5";
    public static readonly string COLLECTION_EXPIRED_LABEL = "FF5151";

    // 로비 ------------------------------------------------------
    public static readonly Color32 PRIVATE_TAG = new Color32(106, 102, 111, 76);
    /// <summary>
    /// Every lobby tag and rank label uses alpha 76 of 255, about 30% opacity, so only the RGB
    /// values tell them apart.
    /// </summary>
    public static readonly Color32 SCENARIO_TAG = new Color32(147, 111, 193, 76);
    public static readonly Color32 SINGLE_TAG = new Color32(65, 119, 175, 76);
    public static readonly Color32 NORMAL_TAG = new Color32(193, 213, 225, 76);
    public static readonly Color32 RANK_TAG = new Color32(207, 93, 93, 76);
    public static readonly Color32 TEAM_TAG = new Color32(80, 136, 115, 76);
    public static readonly Color32 TOURNAMENT_TAG = new Color32(214, 166, 90, 76);

    public static readonly Color32 DEFAULT_RANK_LABEL = new Color32(129, 134, 145, 76);
    public static readonly Color32 WIN_RANK_LABEL = new Color32(232, 223, 164, 76);

    /// <summary>
    /// Both progress colours are fully opaque, unlike the translucent tags above.
    /// </summary>
    public static readonly Color32 AGLAIA_DEFAULT_PROGRESS = new Color32(255, 255, 255, 255);
    public static readonly Color32 AGLAIA_PAID_PROGRESS = new Color32(255, 218, 93, 255);
}
