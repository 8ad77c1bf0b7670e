/*
 * Shows a clickable portrait for one spectated player that reacts to battle log events. Awake
 * caches child parts and builds a masked skin material. While enabled, the icon listens for battle
 * logs and plays attack or damage animations that involve its userNum. Init and ChangeTarget read
 * the shared Spectator context to set HP, dead styling, the target marker and the same-field
 * highlight. Clicking switches the spectated target.
 */
using BlackSurvival.Model;
using BlackSurvival.Model.Spectator;
using UnityEngine;

public class PlayerIcon : MonoBehaviour
{
    [SerializeField]
    private UIWidget widget;

    private GameObject activeFrame;
    private UITexture hpStatus;
    private UITexture skinTexture;
    private UILabel nameLabel;
    private DamageUILabel damageUILabel;
    private GameObject target;

    private long userNum;

    private ArchTweenButton button;

    private Animator animator;
    private Animator damageAnimator;


    /// <summary>
    /// Both properties query Spectator.inst.context on every access, keyed by the userNum stored in
    /// Init. Before Init, userNum is 0.
    /// </summary>
    private bool IsTarget => Spectator.inst.context.IsTargetedPlayer(userNum);
    private PlayerInformation userInfo => Spectator.inst.context.AllPlayer.GetPlayer(userNum);

    private void Awake()
    {
        animator = GetComponent<Animator>();

        widget = GetComponent<UIWidget>();
        button = GetComponent<ArchTweenButton>();
        activeFrame = AcGameObject.FindChild(transform, "Frame/ActiveFrame");
        target = AcGameObject.FindChild(transform, "Frame/Target");
        hpStatus = AcGameObject.FindComponent<UITexture>(transform, "Frame/HpStatus");
        skinTexture = AcGameObject.FindComponent<UITexture>(transform, "Frame/Skin");
        nameLabel = AcGameObject.FindComponent<UILabel>(transform, "Frame/Nickname");
        damageUILabel = AcGameObject.FindComponent<DamageUILabel>(transform, "Damage");

        damageAnimator = damageUILabel.GetComponent<Animator>();

        // Each icon builds its own material, so the mask and UV rect values set here apply to this
        // portrait alone.
        var skinTextureMaterial = new Material(Shader.Find("Unlit/Transparent Masked"));
        Texture2D texture2D =
            AcSingleton<AcResourceManager>.Instance.LoadTexture2D("rounder10_bg_white_90", true);
        skinTextureMaterial.SetTexture("_Mask", texture2D);
        skinTextureMaterial.SetFloat("_UVRectWidth", skinTexture.uvRect.width);
        skinTextureMaterial.SetFloat("_UVRectHeight", skinTexture.uvRect.height);
        skinTexture.material = skinTextureMaterial;
        skinTexture.MarkAsChanged();

        button.SetClickCallback(new EventDelegate(OnClick));
        activeFrame.SetActive(false);
        // The icon starts without a highlight at width 90, which TargetFieldMatch widens to 100.
        widget.width = 90;
    }

    private void OnEnable()
    {
        // Spectator.inst must exist when the icon is enabled. OnDisable checks for null because
        // the Spectator may already be gone.
        Spectator.inst.eventManager.OnReceiveLog += ReceiveMessage;
        damageUILabel.text = string.Empty;
    }

    private void OnDisable()
    {
        if (Spectator.inst != null)
            Spectator.inst.eventManager.OnReceiveLog -= ReceiveMessage;
    }

    private void ReceiveMessage(BattleActionSet set)
    {
        if (set == null)
            return;

        if (!gameObject.activeSelf)
            return;

        // Only rival and field action types animate the icon.
        if (set.battleActionType.IsRival() || set.battleActionType.IsFieldType())
        {
            if (set.myInfo != null && userNum == set.myInfo.userNum)
            {
                // The attack plays only when this player acts, one of the enemies is the current
                // target, and the action is not a field type.
                if (set.enemyInfoList != null &&
                    set.enemyInfoList.Exists(x => Spectator.inst.context.IsTargetedPlayer(x.userNum)) && !set.battleActionType.IsFieldType())
                {
                    bool isCritical = (FightAddtionalEffect)(set.Param1) == FightAddtionalEffect.CRITICAL;
                    // Damage is floored, so 12.7 shows 12 and 0.4 becomes 0, which shows nothing.
                    Attack(Mathf.FloorToInt(set.damage), isCritical);
                }
            }

            // This check is separate from the attack check, so one log can run both Attack and
            // Damaged.
            if (set.enemyInfoList != null && set.enemyInfoList.Exists(x => x.userNum == userNum))
            {
                Damaged(Mathf.FloorToInt(set.damage));
            }
        }
    }

    public void Init(PlayerInformation information)
    {
        if (information == null)
            return;

        userNum = information.userNum;
        skinTexture.mainTexture = GameDB.character.GetSkinProfileTexture(information.skinType);
        nameLabel.text = information.userNickname;
        SetStatus(information);
        target.SetActive(IsTarget);
        TargetFieldMatch();
    }

    public void ChangeTarget()
    {
        TargetFieldMatch();
        SetStatus(userInfo);

        if (Spectator.inst.context.current.userNum == userNum)
        {
            target.SetActive(true);
        }
        else
        {
            target.SetActive(false);
        }
    }

    private void SetStatus(PlayerInformation info)
    {
        if (info != null)
        {
            // The fill is the missing-HP fraction: 30 health of 120 gives 0.75.
            hpStatus.fillAmount = 1f - info.characterAbility.health / info.characterAbility.maxHealth;
            // Dead styling hides the HP bar and greys the skin. This method only sets that styling
            // and never clears it.
            if (info.isDead)
            {
                hpStatus.gameObject.SetActive(false);
                skinTexture.GrayScale(true);
            }
        }
    }

    [ContextMenu("Fix")]
    private void TargetFieldMatch()
    {
        if (userInfo == null)
            return;

        // The highlight is on when this player is in the same field as the currently viewed
        // player.
        if (Spectator.inst.context.current.currentFieldType == userInfo.currentFieldType)
        {
            activeFrame.SetActive(true);
            widget.width = 100;
        }

        if (Spectator.inst.context.current.currentFieldType != userInfo.currentFieldType)
        {
            activeFrame.SetActive(false);
            widget.width = 90;
        }
    }

    private void Attack(int damage, bool isCritical)
    {
        // Zero or negative damage empties the label and returns before any animation plays.
        damageUILabel.text = damage > 0 ? damage.ToString() : string.Empty;

        if (damageUILabel.text == string.Empty)
            return;

        // Rebinding both animators restarts the animations from their first frame on repeated
        // hits.
        damageAnimator.Rebind();

        animator.Rebind();
        animator.Play("Attack");
        damageAnimator.Play(isCritical ? "Text_Critical" : "Text_Damage");
    }

    private void Damaged(int damage)
    {
        damageUILabel.text = damage > 0 ? damage.ToString() : string.Empty;

        if (damageUILabel.text == string.Empty)
            return;

        damageAnimator.Rebind();

        animator.Rebind();
        animator.Play("Damage");
        damageAnimator.Play("Text_Damage");
    }

    public void OnClick()
    {
        // Clicking the current target does nothing. When ChangeTarget reports success, the
        // background search is cancelled.
        if (IsTarget)
            return;

        if (Spectator.inst.context.ChangeTarget(userNum, true))
        {
            Spectator_Background.instance.CancelSearch();
        }
    }
}
