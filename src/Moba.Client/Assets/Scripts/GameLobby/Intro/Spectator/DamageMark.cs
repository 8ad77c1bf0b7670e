/*
 * Shows a damage number with an optional Miss, Critical or Guard mark. SetDamage decides which
 * parts to show, picks the mark sprite and size, and starts the Show coroutine. After 0.1 seconds,
 * Show runs the caller's callback and reveals the label and the mark. It then plays DOTween punch
 * effects and the alpha tween. Clear kills running tweens, hides both parts and restores their
 * position and scale so the mark can be reused.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DamageMark : MonoBehaviour
{
    public DamageUILabel damageUILabel;
    public UISprite addMark;
    public TweenAlpha tween;

    private bool isActiveDamage;
    private bool isActiveAddMark;
    private bool addMarkEffect;

    private static readonly Vector2Int critical_demisions = new Vector2Int(240, 152);
    private static readonly Vector2Int guard_demisions = new Vector2Int(172, 60);
    private static readonly Vector2Int miss_demisions = new Vector2Int(140, 66);

    public void Clear()
    {
        isActiveDamage = false;
        isActiveAddMark = false;
        addMarkEffect = false;

        damageUILabel.transform.DOKill();
        addMark.transform.DOKill();

        if(damageUILabel.gameObject.activeSelf)
            damageUILabel.gameObject.SetActive(false);
        damageUILabel.transform.localPosition = Vector2.zero;

        if(addMark.gameObject.activeSelf)
            addMark.gameObject.SetActive(false);
        addMark.transform.localScale = Vector2.one;
        tween.ResetToBeginning();
    }

    public void SetDamage(int damage, bool isGuard, bool critical, System.Action callback)
    {      
        if (!gameObject.activeInHierarchy)
            return;
        
        StopCoroutine(Show(callback));
        
        // Zero or negative damage hides the number and shows the Miss mark. For example, damage 0
        // gives isActiveDamage false and isActiveAddMark true.
        isActiveDamage = damage > 0;
        isActiveAddMark = critical || isGuard || damage <= 0;
        
        damageUILabel.text = damage.ToString();

        // Miss wins over critical and guard, and critical wins over guard. Only critical and guard
        // set the punch-scale flag. SetDamage never clears that flag; only Clear does.
        if (damage <= 0)
        {
            addMark.mainSprite = AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.IngameUI_1st).GetArchSprite("Ingame_Battle_Text_Miss");
            addMark.SetDimensions(miss_demisions.x, miss_demisions.y);
        }
        else if (critical)
        {
            addMark.mainSprite = AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.IngameUI_1st).GetArchSprite("Ingame_Battle_Text_Crit");
            addMark.SetDimensions(critical_demisions.x, critical_demisions.y);
            addMarkEffect = true;
        }
        else if (isGuard)
        {
            addMark.mainSprite = AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.Common).GetArchSprite("Ingame_Battle_Text_guard");
            addMark.SetDimensions(guard_demisions.x, guard_demisions.y);
            addMarkEffect = true;
        }
        StartCoroutine(Show(callback));
    }

    private IEnumerator Show(System.Action callback)
    {
        // The callback runs after the 0.1 second delay and before the label and mark are shown.
        yield return new WaitForSeconds(0.1f);

        callback?.Invoke();

        tween.ResetToBeginning();
        damageUILabel.gameObject.SetActive(isActiveDamage);
        addMark.gameObject.SetActive(isActiveAddMark);

        if (addMarkEffect)
            addMark.transform.DOPunchScale(Vector2.one, 0.1f, 10, 1);

        damageUILabel.transform.DOPunchPosition(Vector2.left * 5f, 0.63f);
        tween.PlayForward();
    }
}
