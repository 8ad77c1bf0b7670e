/*
 * Plays a scripted syringe animation as a chain of coroutines and DOTween moves, then closes
 * itself. _SetData starts the first stage, and each tween's completion starts the next stage only
 * while the popup's GameObject is still active: the syringe appears and moves in, the plunger
 * pushes while the vessel sprite fades in and the dead-blood sprite fades out, then the syringe
 * moves away and fades before Close. Skip closes early, and _Close runs Clear, which resets
 * sprites, positions and alpha and stops the coroutines, so the next _SetData starts from the same
 * state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class AcUIL_CharacterDetail_Recover_Ani_Popup : AcUIPopup
{
    #region Member Variables
    Vector2 _start_syringeRegenerationLocalPos = new Vector2(77.3f, 87.1f);
    Vector2 _start_syringeRegenerationPushLocalPos = new Vector2(264f, 3f);
    /// <summary>
    /// Target of the final move in MoveReturnSyringeRegeneration.
    /// </summary>
    Vector2 _end_syringeRegenerationLocalPos = new Vector2(243.6f, 211.4f);

    UISprite _bloodVesselSprite;
    AcFadeControl _bloodVesselSpriteFadeControl;
    UISprite _deadBloodSprite;
    AcFadeControl _deadBloodSpriteFadeControl;
    GameObject _syringeObj;
    AcFadeControl _syringeObjFadeControl;
    GameObject _syringeRegenerationObj;
    Transform _syringeRegenerationPushTr;
    #endregion


    #region Base Method
    protected override void _Awake()
    {
        _bloodVesselSprite = AcGameObject.FindComponent<UISprite>(transform, "Sprite_BloodVessel_Arm");
        AcGameObject.FindComponent(_bloodVesselSprite.gameObject, out _bloodVesselSpriteFadeControl);
        _deadBloodSprite = AcGameObject.FindComponent<UISprite>(transform, "Sprite_DeadBlood_Arm");
        AcGameObject.FindComponent(_deadBloodSprite.gameObject, out _deadBloodSpriteFadeControl);
        _syringeObj = AcGameObject.FindChild(gameObject, "Syringe");
        AcGameObject.FindComponent(_syringeObj, out _syringeObjFadeControl, true);
        _syringeRegenerationObj = AcGameObject.FindChild(_syringeObj, "RegenerationSyringe");
        _syringeRegenerationPushTr = AcGameObject.FindComponent<Transform>(_syringeRegenerationObj.transform, "Sprite_Push");

        AcUIButton.EventClick(gameObject, "Button_Skip", OnClick_Btn_Skip);

        // Clear here runs before Start, so on this first call the syringe is placed at the field's
        // initial value.
        Clear();
    }

    void Start()
    {
        // Overwrites the initializer with the syringe root's scene position, and Clear uses this
        // new value on later calls.
        _start_syringeRegenerationLocalPos = _syringeObj.transform.localPosition;
    }

    protected override void _SetData(object data)
    {
        StartCoroutine(MoveInputSyringeRegeneration());
    }

    protected override void _Close()
    {
        Clear();
    }

    protected override bool _OnBack()
    {
        return false;
    }
    #endregion


    #region Method
    /// <summary>
    /// First stage: wait 0.5 s, show the syringe, wait three fixed steps and another 0.5 s, move to
    /// the focus point over 0.6 s, then 0.8 s later move to the input point over 0.4 s.
    /// </summary>
    IEnumerator MoveInputSyringeRegeneration()
    {
        Vector2 SYRINGE_REGENERATION_INPUT_FOCUS_LOCAL_POS = new Vector2(-19.7f, 14.7f);
        Vector2 SYRINGE_REGENERATION_INPUT_LOCAL_POS = new Vector2(-50.7f, -8.9f);

        WaitForFixedUpdate wfFixedUpdate = new WaitForFixedUpdate();

        yield return new WaitForSeconds(0.5f);
        _syringeObj.SetActive(true);
        for (int i = 0; i < 3; ++i) { yield return wfFixedUpdate; }

        yield return new WaitForSeconds(0.5f);
        _syringeRegenerationObj.transform.DOLocalMove(SYRINGE_REGENERATION_INPUT_FOCUS_LOCAL_POS, 0.6f, true);

        yield return new WaitForSeconds(0.8f);
        // Tween callbacks are not coroutines, so StopAllCoroutines in Clear does not cancel them;
        // the activeSelf check stops a closed popup from starting the next stage.
        _syringeRegenerationObj.transform.DOLocalMove(SYRINGE_REGENERATION_INPUT_LOCAL_POS, 0.4f, true)
                             .OnComplete(() =>
                             {
                                 if (gameObject.activeSelf) { StartCoroutine(PushGreenLiquidRegeneration()); }
                             });
    }

    /// <summary>
    /// Second stage: shows the vessel sprite, cross-fades it in against the dead-blood sprite over
    /// 1.2 s, and slides the plunger to x 116 over the same 1.2 s.
    /// </summary>
    IEnumerator PushGreenLiquidRegeneration()
    {
        WaitForFixedUpdate wfFixedUpdate = new WaitForFixedUpdate();

        yield return null;
        _bloodVesselSprite.gameObject.SetActive(true);

        for (int i = 0; i < 3; ++i) { yield return wfFixedUpdate; }

        _bloodVesselSpriteFadeControl.FadeIn(null, 1.2f);
        _deadBloodSpriteFadeControl.FadeOut(null, 1.2f);

        _syringeRegenerationPushTr.DOLocalMoveX(116f, 1.2f, true)
                              .OnComplete(() =>
                              {
                                  if (gameObject.activeSelf) { StartCoroutine(MoveReturnSyringeRegeneration()); }
                              });
    }

    /// <summary>
    /// Third stage: after 0.7 s the vessel fades out while the syringe moves to the end point over
    /// 2 s; it fades after 0.5 s, and Close comes 2 s later, once the move has finished.
    /// </summary>
    IEnumerator MoveReturnSyringeRegeneration()
    {
        yield return new WaitForSeconds(0.7f);
        _bloodVesselSpriteFadeControl.FadeOut(null, 1.5f);
        // Kills any tween still running on the syringe so the return move does not compete with
        // it.
        _syringeRegenerationObj.transform.DOKill();
        _syringeRegenerationObj.transform.DOLocalMove(_end_syringeRegenerationLocalPos, 2f, true);
        yield return new WaitForSeconds(0.5f);

        _syringeObjFadeControl.FadeOut(null, 0.3f);

        yield return new WaitForSeconds(2f);

        Close();
    }

    void Clear()
    {
        _syringeRegenerationObj.SetActive(true);
        _bloodVesselSprite.gameObject.SetActive(false);
        _deadBloodSprite.gameObject.SetActive(true);

        _syringeObj.SetActive(false);
        _syringeRegenerationObj.transform.localPosition = _start_syringeRegenerationLocalPos;
        _syringeRegenerationPushTr.localPosition = _start_syringeRegenerationPushLocalPos;
        _syringeObjFadeControl.SetAlpha(1f);

        // The vessel starts fully transparent, so the later FadeIn starts from invisible.
        _bloodVesselSprite.color = new Color32(255, 255, 255, 0);
        _deadBloodSprite.color = Color.white;

        //코루틴정지
        StopAllCoroutines();
    }
    #endregion


    #region UI Event
    void OnClick_Btn_Skip()
    {
        Close();
    }
    #endregion
}
