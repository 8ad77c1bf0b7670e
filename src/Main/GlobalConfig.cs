/*
 * Holds game-wide constants as static fields: UI colours, fixed positions, offsets and scales for
 * characters, enemies, inventory, the action log and result screens, plus a few tutorial and
 * battle tables. Only the float and int consts are compiled into callers. Readonly Vector, Color
 * and array fields share one instance, so any write to an array element is seen everywhere.
 */
using BlackSurvival;
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 전역 상수값 
/// </summary>
public static class GlobalConfig
{
    #region Color
    public static readonly Color color_Full = new Color(1f, 1f, 1f, 1f);
    /// <summary>
    /// The three-argument Color constructor sets alpha to 1, so these greys are opaque.
    /// </summary>
    public static readonly Color color_Quater = new Color(0.75f, 0.75f, 0.75f);
    public static readonly Color color_Half = new Color(0.5f, 0.5f, 0.5f);

    public static readonly Color32 color32_Pupple = new Color32(90, 42, 144, 255);
    public static readonly Color32 color32_Blue = new Color32(60, 110, 140, 255);
    public static readonly Color32 color32_Orange = new Color32(221, 88, 23, 255);

    /// <summary>
    /// The two play-character colours share RGB and differ only in alpha: 0.5882 is about 150 of
    /// 255, against fully opaque.
    /// </summary>
    public static readonly Color color_PlayChar_1 = new Color(1f, 0.3764f, 0f, 0.5882f);
    public static readonly Color color_PlayChar_2 = new Color(1f, 0.3764f, 0f, 1f);

    public static readonly Color color_FlickerEffect = new Color(0.3921f, 0.3921f, 0.3921f, 1f);

    public static readonly Color32 color32_AliveList_1 = new Color32(103, 103, 95, 255);
    public static readonly Color32 color32_AliveList_2 = new Color32(64, 64, 64, 255);
    public static readonly Color32 color32_AliveList_Init = new Color32(255, 255, 255, 255);

    public static readonly Color32 color32_MakeLineOff = new Color32(146, 146, 146, 255);
    public static readonly Color32 color32_MakeLineOn = new Color32(255, 255, 255, 255);

    public static readonly Color32 ACTIVE_BUTTON_LABEL_COLOR = new Color32(20, 71, 152, 255); //새로운 라벨 색상

    #endregion
    #region Vector

    /// <summary>
    /// posV2_Init, posV3_Init and InitPos all hold the zero vector, but each is a separate field.
    /// </summary>
    public static readonly Vector2 posV2_Init = new Vector2(0f, 0f);
    public static readonly Vector3 posV3_Init = new Vector3(0f, 0f, 0f);

    public static readonly Vector3 scale_Init = new Vector3(1, 1, 1);
    public static readonly Vector3 posV3_Reverse_Z = new Vector3(0, 0, 180);
    public static readonly Vector3 posV3_Reverse_X = new Vector3(180, 0, 0);
    /// <summary>
    /// Casting the Vector3 to Vector2 drops z, which leaves (1.2, 1.2).
    /// </summary>
    public static readonly Vector2 scale_Big_ItemIcon = (Vector2)new Vector3(1.2f, 1.2f, 0);

    public static readonly Vector2 posV2_Navi_Disappear = new Vector2(0f, 73f);

    public static readonly Vector3 posV3_EnemyDefault = new Vector3(-1000f, -3f, 0f);
    public static readonly Vector3 posV3_EnemyException1 = new Vector3(-1000f, -18f, 0f);
    public static readonly Vector3 posV3_EnemyException2 = new Vector3(-1000f, -30f, 0f);

    public static readonly Vector2 posV2_Character_AfterAppear = new Vector2(11f, 0f);
    public static readonly Vector2 posV2_Character_Down_AfterAppear = new Vector2(11f, -30f);

    public static readonly Vector2 posV2_Character_AfterExceptionAppear = new Vector2(-9f, 0f);
    public static readonly Vector2 posV2_Character_Down_AfterExceptionAppear = new Vector2(-9f, -30f);
    
    /// <summary>
    /// The cast from Vector3 drops z, giving (600, 0).
    /// </summary>
    public static readonly Vector2 posV2_EnemyInfo_Label = (Vector2)new Vector3(600f, 0f);
    public static readonly Vector2 posV2_EnemyInfo_BG = new Vector2(370f, 220f);

    /// <summary>
    /// Its x and y match scale_X_CharacterDefault and scale_Y_CharacterDefault, so changing one
    /// without the others breaks that match.
    /// </summary>
    public static readonly Vector3 scale_CharacterDefault = new Vector3(1.41f, 1.41f, 0);
    public const float scale_X_CharacterDefault = 1.41f;
    public const float scale_Y_CharacterDefault = 1.41f;
    /// <summary>
    /// This is the same x of -1000 used by the enemy positions above. pos_X_Character_AfterAppear
    /// (11) and pos_X_Character_AfterExceptionAppear (-9) repeat the x values of the Vector2 fields
    /// earlier in this class.
    /// </summary>
    public const float pos_X_Character_BeforeAppear = -1000;
    public const float pos_X_Character_AfterAppear = 11;
    public const float pos_X_Character_AfterExceptionAppear = -9;
    public const float pos_Y_characterDefault = 0;

    public static readonly Vector3 posV3_Punch = new Vector3(-80f, 0, 0);

    /// <summary>
    /// This equals InitInvenPos, and posV3_Init_ActionLog and posV3_Init_ActionLog_InChat equal
    /// InitActionLogPos and InitActionLogInChatPos. These are separate fields, so changing one does
    /// not change its twin.
    /// </summary>
    public static readonly Vector3 posV3_Init_Inven = new Vector3(0f, 0f, 180f);
    public static readonly Vector3 posV3_Init_ActionLog = new Vector3(-224f, -385f, 0);
    public static readonly Vector3 posV3_Init_ActionLog_InChat = new Vector3(-239f, -630f, 0);

    public static readonly Vector3 posV3_SearchItem_Parent = new Vector3(-643f, 52f, 0);
    public static readonly Vector2 offset_SearchItem_Parent = new Vector2(523f, -193f);

    public static readonly Vector3 posV3_HighRankItem = new Vector3(-170, 216, 0);
    public static readonly Vector3 posV3_LobbyHighRankItem = new Vector3(-170f, 230, 0);
    public static readonly Vector3 offset_LobbyHighRankItem = new Vector3(97f, -66f, 0);
    public static readonly Vector3 posV3_LobbyCircleParent = new Vector3(521f, -362f, 0);
    public static readonly Vector2 offset_HighRankItem = new Vector2(86, -66);

    public static readonly Vector3 posV3_DropDetail_Center = new Vector3(-152, -14, 0);
    public static readonly Vector3 posV3_DropDetail_Left = new Vector3(-152, -95, 0);

    public static readonly Vector2 posV2_AliveList_Tooltip_Add_Up = new Vector2(85f, 80f);
    public static readonly Vector2 posV2_AliveList_Tooltip_Add_Down = new Vector2(85f, -4f);

    public static readonly Vector3 posV3_Result_Rank_Custom = new Vector3(-520f, 49f, 0f);
    public static readonly Vector3 posV3_Result_Rank_Default = new Vector3(-520f, 22f, 0f);

    public static readonly Vector2 posV2_Result_EndBtn_Scenario = new Vector2(340f, -316f);
    public static readonly Vector2 posV2_Result_EndBtn_Versus = new Vector2(454f, -316f);
    #endregion

    #region 
    public static readonly Vector3 InitPos = new Vector3(0f, 0f, 0f);
    public static readonly Vector3 InitBGPos = new Vector3(0, 0, 600);
    public static readonly Vector3 InitInvenPos = new Vector3(0, 0, 180);
    /// <summary>
    /// InitScale is slightly below 1 and InitFocusScale is above it, so switching between the two
    /// makes an item grow when focused.
    /// </summary>
    public static readonly Vector3 InitScale = new Vector3(0.98f, 0.98f, 1f);
    public static readonly Vector3 InitFocusScale = new Vector3(1.1f, 1.1f, 1f);
    public static readonly Vector3 InitActionLogPos = new Vector3(-224f, -385f, 0);
    public static readonly Vector3 InitActionLogInChatPos = new Vector3(-239f, -630f, 0);

    public static readonly Vector3 ItemLocalPos = new Vector3(-103f, 66f, 0);

    public static readonly Vector2 posV2_Result_Info_Sceanrio_Title_1 = new Vector2(127f, -6f);
    public static readonly Vector2 posV2_Result_Info_Sceanrio_Desc_1 = new Vector2(400f, -7.58f);
    public static readonly Vector2 posV2_Result_Info_Sceanrio_Reward_1 = new Vector2(193f, -118f);
    public static readonly Vector2 posV2_Result_Info_Sceanrio_Reward_2 = new Vector2(340f, -118f);
    public static readonly Vector2 posV2_Result_Info_Sceanrio_Reward_3 = new Vector2(486f, -118f);

    public static readonly Vector2 posV2_Result_Info_Versus_Title_1 = new Vector2(182f, 31f);
    public static readonly Vector2 posV2_Result_Info_Versus_Title_2 = new Vector2(182f, -13f);
    public static readonly Vector2 posV2_Result_Info_Versus_Desc_1 = new Vector2(442f, 31f);
    public static readonly Vector2 posV2_Result_Info_Versus_Desc_2 = new Vector2(442f, -13f);
    public static readonly Vector2 posV2_Result_Info_Versus_Reward_1 = new Vector2(249f, -118f);
    public static readonly Vector2 posV2_Result_Info_Versus_Reward_2 = new Vector2(431f, -118f);
    public static readonly Vector2 posV2_Result_Info_Versus_Reward_3 = new Vector2(800f, -118f);
    #endregion

    /// <summary>
    /// Six field types are listed, out of the TOTAL_FILED_TYPE_COUNT of 24 below.
    /// </summary>
    public static readonly FieldType[] arrFieldType_BanMap_Tuto_2_3 = { FieldType.ARCHER_CENTER, FieldType.HOSPITAL, FieldType.FACTORY, FieldType.FIRE_STATION, FieldType.CLEAN_WELL, FieldType.CEMETERY };

    public const int TOTAL_FILED_TYPE_COUNT = 24;

    /// <summary>
    /// 튜토리얼 2-1 ~ 4-1 Task 번호
    /// 전투시작 전 시네마틱 넣기용 Task목록
    /// </summary>
    public static readonly int[] arrTaskNumbIncludeCutScene = { 10101, 81801, 90101, 100101, 110101, 120101, 130101, 140101, 150101, 0, 0 };

    /// <summary>
    /// Battle Heal 버프 수치 수정
    /// 계수 체력별 Max 피트니스
    /// 100(Full), 140(Lv1), 200(Lv2), 300(Lv3)
    /// </summary>
    public static readonly float[] arrMaxFitness = { 100f, 140f, 200f, 300f };
}
