/*
 * Shows a mastery rank as a main sprite plus an optional sub sprite, and plays rank-up animations
 * and a particle effect when the same user's grade rises on the same weapon. UpdateRank stores the
 * grade and weapon, then calls ShowMainRank and either ShowSubRank with SetSubRankColor or
 * HideSubRank. Each of these reads the fields UpdateRank just set, so they must run after it. The
 * SS grade uses a larger sub sprite and moves the main sprite left.
 */
using UnityEngine;
using BlackSurvival.Model;


public class MasteryUI : MonoBehaviour
{
    public bool useEffect = false;

    public UISprite mainRank;
    public UISprite subRank;

    Animator mainAnim = null;
    Animator subAnim = null;

    public MasteryEffect effect = null;

    private VeteranGrade currentGrade;
    private AcE_WEAPON_TYPE currentWeaponType;
    private bool isNewRankUp;

    private readonly Vector3 MAIN_RANK_POSITION = new Vector3(-8.0f, 0.0f);
    private readonly Vector3 SUB_RANK_PLUS_POSITION = new Vector3(23.0f, 11.0f, 0.0f);
    private readonly Vector2 SUB_RANK_PLUS_SIZE = new Vector2(23.0f, 25.0f);
    private readonly Vector3 SUB_RANK_S_POSITION = new Vector3(11.0f, 0.0f, 0.0f);
    private readonly Vector2 SUB_RANK_S_SIZE = new Vector2(34.0f, 42.0f);
    private readonly Color32 IRON_COLOR   = new Color32(197, 189, 174, 255);
    private readonly Color32 BRONZE_COLOR = new Color32(237, 190, 146, 255);
    private readonly Color32 SILVER_COLOR = new Color32(186, 206, 227, 255);

    /// <summary>
    /// Remembers the last user shown, so UpdateRank can tell a repeat update from a different user;
    /// both this field and the parameter default to 0.
    /// </summary>
    private long _userNumber = 0;

    private const string RANK_UP_CLIP_NAME = "rank";

    private void Awake()
    {
        currentGrade = VeteranGrade.NONE;
        mainAnim = mainRank.transform.GetComponent<Animator>();
        subAnim = subRank.transform.GetComponent<Animator>();

        // With useEffect off, the effect object is hidden up front, and every rank-up check below
        // also requires useEffect.
        if(effect !=null && useEffect == false)
            effect.gameObject.SetActive(false);
    }

    /// <summary>
    /// 숙련도 등급 표시 갱신
    /// </summary>
    /// <param name="grade"></param>
    /// <param name="userNumber">동일 유저로 부터 갱신되는 값인지 ( 숙련도 랭크 애니메이션을 보여주기 위함 ) </param>
    public void UpdateRank(VeteranGrade grade, AcE_WEAPON_TYPE weaponType, long userNumber = 0)
    {
        isNewRankUp = false;

        // A rank-up needs the same user number as the previous call, a grade above the stored one
        // and the same weapon; a different user or weapon resets the comparison without animating.
        if (userNumber == _userNumber)
        {
            if (grade > currentGrade && currentWeaponType == weaponType)
                isNewRankUp = true;
        }

        // The stored values are replaced only after the comparison, so the next call compares
        // against this one.
        _userNumber = userNumber;

        currentGrade = grade;
        currentWeaponType = weaponType;

        ShowMainRank();

        // Only the PLUS grades and SS show a sub sprite; every other grade hides it through alpha
        // rather than deactivating it.
        switch (grade)
        {
            case VeteranGrade.E_PLUS:
            case VeteranGrade.D_PLUS:
            case VeteranGrade.C_PLUS:
            case VeteranGrade.B_PLUS:
            case VeteranGrade.A_PLUS:
            case VeteranGrade.SS:
                {
                    ShowSubRank();
                    SetSubRankColor();
                }
                break;
            default:
                {
                    HideSubRank();
                }
                break;
        }

        if(isNewRankUp && effect != null && useEffect == true)
        {
            effect.PlayEffect(currentGrade);
        }
    }

    public void UpdateRank(CharacterMasteryRankData rankData, AcE_WEAPON_TYPE weaponType, long userNumber = 0)
    {
        UpdateRank(rankData.grade, weaponType, userNumber);
    }

    private void ShowMainRank()
    {
        mainRank.spriteName = currentGrade.GetMainRankSprName();

        if(isNewRankUp && mainAnim != null && useEffect == true)
        {
            mainAnim.Play(RANK_UP_CLIP_NAME);
        }
    }

    private void ShowSubRank()
    {
        subRank.spriteName = currentGrade.GetSubRankSprName();

        if (currentGrade == VeteranGrade.SS)
        {
            subRank.transform.localPosition = SUB_RANK_S_POSITION;
            subRank.SetDimensions((int)SUB_RANK_S_SIZE.x, (int)SUB_RANK_S_SIZE.y);
        }
        else
        {
            subRank.transform.localPosition = SUB_RANK_PLUS_POSITION;
            subRank.SetDimensions((int)SUB_RANK_PLUS_SIZE.x, (int)SUB_RANK_PLUS_SIZE.y);
        }

        subRank.alpha = 1.0f;

        // Both showing and hiding call this, so the main sprite's offset always matches the
        // current grade.
        MainRankResetPosition();

        if (isNewRankUp && subAnim != null && useEffect == true)
        {
            subAnim.Play(RANK_UP_CLIP_NAME);
        }
    }

    private void SetSubRankColor()
    {
        //Iron
        if (currentGrade <= VeteranGrade.SEVEN)
            subRank.color = IRON_COLOR;
        //Bronze
        else if (currentGrade <= VeteranGrade.NINE)
            subRank.color = BRONZE_COLOR;
        //Silver
        else if (currentGrade <= VeteranGrade.ELEVEN)
            subRank.color = SILVER_COLOR;
        //Gold
        else
            subRank.color = Color.white;
    }

    private void HideSubRank()
    {
        subRank.alpha = 0.0f;
        MainRankResetPosition();
    }

    private void MainRankResetPosition()
    {
        if (currentGrade == VeteranGrade.SS)
        {
            mainRank.transform.localPosition = MAIN_RANK_POSITION;
        }
        else
        {
            mainRank.transform.localPosition = Vector3.zero;
        }
    }
}
