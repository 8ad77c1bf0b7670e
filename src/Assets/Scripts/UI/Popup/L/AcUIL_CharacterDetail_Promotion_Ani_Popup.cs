/*
 * Plays the promotion result animation for one character and then refreshes the character detail
 * screen. _SetData resets the layout with Clear and hands the PopupData to ShowUpgrade.
 * ShowUpgrade starts a DOTween chain (Step1 to Step4) that drops and bounces the subject box.
 * Step4 then starts the success or the failure coroutine, depending on isPromotionSuccess. Both
 * coroutines reveal the confirm button and end by raising the box and starting ExitAuto. Closing,
 * by the button or automatically, runs _Close, which syncs the player's enter character and
 * reloads the detail UI.
 */
using System.Collections;
using BlackSurvival.Model;
using DG.Tweening;
using UnityEngine;

public class AcUIL_CharacterDetail_Promotion_Ani_Popup : AcUIPopup
{
    /// <summary>
    /// Input passed to _SetData. curCharacterGrade sets the stars drawn at the start.
    /// nextCharacterGrade sets the stars drawn after a success. The character supplies the name,
    /// the profile skin and the class used when closing.
    /// </summary>
    public class PopupData
    {
        public bool isPromotionSuccess;
        public Character character;
        public CharacterGrade curCharacterGrade;
        public CharacterGrade nextCharacterGrade;
    }

    /// <summary>
    /// Set to true by Clear when new data arrives and back to false by _Close.
    /// </summary>
    private bool IsDoingAction { get; set; }

    private GameObject _wingObj;
    private UILabel _resultLabel;
    private UILabel _resultFailLabel;

    private GameObject _subjectObj;
    private GameObject _lopeObj;

    private UISprite _clipSprite;
    private UISprite _subjectEffect_WhiteSprite;
    private UISprite _subjectFrameSprite;

    private UILabel _nameLabel;

    private UITexture _charProfileTexture;

    private UISprite _gradeEffectSprite;

    private UISprite _nextGradeStarSprite;

    private Transform _starIconsTr;

    private GameObject _skipBtnObj;
    #region vars
    /// <summary>
    /// Running alpha shared by OnInitSubjectEffect and the self-restarting IePlaySubjectEffect
    /// coroutine.
    /// </summary>
    private float _subjectEffectAlpha = 0.0f;
    /// <summary>
    /// Running alpha of both result labels. IePlayFailLabel raises it and IePlayEndFailPromoInfo
    /// lowers it. Clear does not reset it, so each run starts from the value the previous run left.
    /// </summary>
    private float _promotionLabelAlpha = 0.0f;
    /// <summary>
    /// SetNextGradeStar sets this star size to 50x52, and ShowNextStarReduceSize then shrinks it
    /// step by step down to the normal 34x35.
    /// </summary>
    private int _promotionWidth = 0;
    private int _promotionHeight = 0;
    private int _promotionLabelSize = 0;
    /// <summary>
    /// Step counter for the OnPlayFailLoopNecklace chain. It must be reset to 0 before the first
    /// call, or the switch skips swings or matches no case at all.
    /// </summary>
    private int _failNum = 0;
    #endregion

    /// <summary>
    /// Duration of the drop, the bounce-back and each of the seven failure swings.
    /// </summary>
    private const float _WAVE_TIME = 0.15f; //흔들리는 시간

    /// <summary>
    /// Caches every child widget by hierarchy name once, so later code uses the fields instead of
    /// searching. _lopeObj and the other subject parts are looked up under _subjectObj, so the
    /// Subject child must exist first.
    /// </summary>
    protected override void _Awake()
    {
        _wingObj = gameObject.FindChild("Wings");
        gameObject.FindComponent<UILabel>("Label_Result", ref _resultLabel);
        gameObject.FindComponent<UILabel>("Label_ResultFail", ref _resultFailLabel);

        _subjectObj = gameObject.FindChild("Subject");
        _lopeObj = _subjectObj.FindChild("Sprite_SubjectLope");

        _lopeObj.FindComponent<UISprite>("Sprite_SubjectClip", ref _clipSprite);
        _subjectObj.FindComponent<UISprite>("Sprite_SubjectWhiteEffect", ref _subjectEffect_WhiteSprite);
        _subjectObj.FindComponent<UISprite>("SubjectFame", ref _subjectFrameSprite);

        _subjectObj.FindComponent<UILabel>("Label_Name", ref _nameLabel);

        _subjectObj.FindComponent<UITexture>("Texture_Profile", ref _charProfileTexture);

        _subjectObj.FindComponent<UISprite>("Sprite_GradeEffect", ref _gradeEffectSprite);

        _starIconsTr = _subjectObj.FindChild("Stars").transform;

        // EventClick returns the button's GameObject, and Close is wired as its click handler. The
        // same object is hidden by Clear and shown partway through each result coroutine.
        _skipBtnObj = AcUIButton.EventClick(gameObject, "Button_Confirm", Close, AcE_SOUND_FX_TYPE.UI_BTN);
        AcSingleton<AcUIManager>.Instance.SetUILabel(_skipBtnObj, "Label", "확인", true);
    }
    private PopupData _popupData;
    /// <summary>
    /// Clear runs before the type check, so any call resets the visuals. Data that is null or not a
    /// PopupData leaves the previous _popupData in place and starts no animation.
    /// </summary>
    protected override void _SetData(object data)
    {
        Clear();
        if (data != null && data is PopupData)
        {
            _popupData = data as PopupData;
            ShowUpgrade();
        }
    }

    protected override void _Close()
    {
        // Only when the promoted character has the same class as the player's current enter
        // character is that entry replaced with the updated character object.
        if(_popupData.character != null && _popupData.character.characterClass == AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.characterClass)
        {
            AcSingleton<AcPlayerInfo>.Instance.UpdateEnterCharacter(_popupData.character);
        }
        // Reselects the promoted class and requests the character list again, so the detail screen
        // picks up the new grade.
        AcSingleton<AcUIManager>.Instance.p_characterDetailUI.SetSelectedCharacterClassData(_popupData.character.characterClass);
        AcSingleton<AcUIManager>.Instance.p_characterDetailUI.SetDataRequestCharacters(_popupData.character.characterClass);
        KillAnimation();
        if(_skipBtnObj != null)
        {
            _skipBtnObj.SetActive(false);
        }
        IsDoingAction = false;
    }



    protected override bool _OnBack() { return false; }

    public void SetFisnishedCallback(System.Action action)
    {
        if (action == null)
        {
            AcLogger.LogError("[LobbyPromotionAni] SetFisnishedCallback : action is null");
            return;
        }
    }

    /// <summary>
    /// 승급후의 등급이 나온다.
    /// </summary>
    /// <param name="_charGrade">등급</param>
    public void SetPromotionCharGrade(CharacterGrade _charGrade)
    {
        // Children of _starIconsTr are star slots in order. The grade's integer value is the
        // number of leading slots that are shown at the normal 34x35 size; for example, a value of
        // 3 shows children 0 to 2 and hides the rest.
        for (int i = 0; i < _starIconsTr.childCount; ++i)
        {
            if (i < (int)_charGrade)
            {
                _starIconsTr.GetChild(i).GetComponent<UISprite>().SetDimensions(34, 35);
                _starIconsTr.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                _starIconsTr.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 새롭게 승급된 별을 보이게 하고 원하는 사이즈로 변경
    /// </summary>
    /// <param name="index"></param>
    private void SetNextGradeStar(int index)
    {
        // The index is a grade value counted from one, so child index-1 is the newly earned star.
        // The value must be between 1 and childCount, and this call must happen before
        // SetNextGradeStar_Size is used.
        _nextGradeStarSprite = _starIconsTr.GetChild(index - 1).GetComponent<UISprite>();
        _promotionWidth = 50;
        _promotionHeight = 52;
        SetNextGradeStar_Size(_promotionWidth, _promotionHeight);
        _nextGradeStarSprite.gameObject.SetActive(true);
    }

    public void ShowUpgrade()
    {
        _nameLabel.text = _popupData.character.CharData.Name;
        _charProfileTexture.mainTexture = GameDB.character.GetProfileSprite(_popupData.character.activeCharacterSkinType);

        SetPromotionCharGrade(_popupData.curCharacterGrade);

        // Kills tweens still running on these targets from an earlier showing, so they do not
        // fight the new Step1 tweens.
        _subjectObj.transform.DOKill();
        _subjectFrameSprite.transform.DOKill();
        _clipSprite.DOKill();

        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UPGRADE_START);
        Step1();
    }

    /// <summary>
    /// 창들이 튕겨 나오는 단계
    /// </summary>
    private void Step1()
    {
        // Step1 launches three tweens at once. The clip and frame punch-rotate for 1s while the
        // subject drops to (0,-110) in _WAVE_TIME. The drop's completion drives the Step2 to Step4
        // chain, and the frame's completion only adds a smaller shake.
        _clipSprite.transform.DOPunchRotation(new Vector3(0, 0, -30), 1f, 3, 20);
        // A wider punch than the clip's, followed by a small -2 degree punch so the frame settles
        // gradually.
        _subjectFrameSprite.transform.DOPunchRotation(new Vector3(0, 0, -60), 1f, 3, 20).OnComplete(ShakeLastMoveSubjectFrame);
        _subjectObj.transform.DOLocalMove((Vector2)new Vector2(0f, -110f), _WAVE_TIME, true).OnComplete(Step2);
    }
    /// <summary>
    /// 창들이 튕겨 오는 단계
    /// </summary>
    private void Step2()
    {
        // Returning Y to 0 after the 0.15s drop gives a full bounce of 0.3s before Step3.
        _subjectObj.transform.DOLocalMoveY(0f, _WAVE_TIME, true).OnComplete(Step3);
    }

    /// <summary>
    /// 최종 단계전에 이펙트 발사
    /// </summary>
    private void Step3()
    {
        // A 1s upward punch whose completion starts the result branch, so a result appears about
        // 1.3s after ShowUpgrade.
        _subjectObj.transform.DOPunchPosition(new Vector3(0, 50f, 0f), 1f, 4, 1.0f).OnComplete(Step4);
    }

    /// <summary>
    /// 성공 혹은 실패 이펙트
    /// </summary>
    private void Step4()
    {
        // Both branches run as coroutines because their steps are spaced by fixed waits rather
        // than tween callbacks.
        if (_popupData.isPromotionSuccess)
            StartCoroutine(ShowPromo_Success());
        else
            StartCoroutine(ShowPromo_Fail());
    }

    /// <summary>
    /// 창들이 튕겨 오는 단계에서 마지막 창은 튕기지 않게 방어
    /// </summary>
    private void ShakeLastMoveSubjectFrame()
    {
        _subjectFrameSprite.transform.DOPunchRotation(new Vector3(0, 0, -2), 1f, 3, 20);
    }

    /// <summary>
    /// 승급 연출(승급 색이 삽입, 승급 문구 변경)
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowPromo_Success()
    {
        // Success timeline after Step4: sound at 0.5s, label text and confirm button at about
        // 0.51s, wings at 0.61s, new stars at 1.61s, label alpha call at 2.11s, star shrink at
        // 2.61s, 10-unit nudge at 5.61s, and wings off with the rise at 5.81s. Close comes 2s
        // later, at about 7.81s.
        yield return new WaitForSeconds(0.5f);
        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UPGRADE_SUCCESS);
        yield return new WaitForSeconds(0.01f);
        EffectControl.Play_Alpha_From_To(_subjectEffect_WhiteSprite.gameObject, 0.5f, 0, 1f, UITweener.Style.Once);
        EffectControl.Play_Alpha_From_To(_resultLabel.gameObject, 1f, 0, 1f, UITweener.Style.Once);
        SetPromotionInfoLabel(LocalizationControl.GetTextData(eTextPath_01.Lobby_RUI, eTextPath_02.Char_Upgrade, "Upgraded"));
        _skipBtnObj.SetActive(true);
        yield return new WaitForSeconds(0.1f);

        _wingObj.SetActive(true);

        yield return new WaitForSeconds(1f);

        // Redraws all stars for the new grade first. SetNextGradeStar then enlarges only the last
        // one, so the shrink starts from the newly earned star.
        SetPromotionCharGrade(_popupData.nextCharacterGrade);
        SetNextGradeStar((int)_popupData.nextCharacterGrade);

        EffectControl.Play_Alpha_From_To(_subjectEffect_WhiteSprite.gameObject, 1f, 1, 0, UITweener.Style.Once);

        yield return new WaitForSeconds(0.5f);

        EffectControl.Play_Alpha_From_To(_resultLabel.gameObject, 2f, 1, 0, UITweener.Style.Once);

        yield return new WaitForSeconds(0.5f);

        // Runs in parallel with the 3s wait below. The shrink takes about 0.64s and the rating
        // effect follows 1s later, so both finish before the box moves.
        StartCoroutine(ShowNextStarReduceSize());

        yield return new WaitForSeconds(3f);

        // Moves 10 units down from the current Y and snaps X to 0 over 0.2s, just before
        // ReturnUpLoopNecklace lifts the box.
        _subjectObj.transform.DOLocalMove(new Vector3(0f, _subjectObj.transform.localPosition.y - 10f, 0f), 0.2f, true); //3프레임 이동 (키 보이스)

        yield return new WaitForSeconds(0.2f);


        _wingObj.SetActive(false);
        ReturnUpLoopNecklace();

        // Started without waiting. ExitAuto closes the popup 2s after the box begins its 1s rise,
        // unless it was already closed by the button.
        StartCoroutine(ExitAuto(2f));
    }

    IEnumerator ShowPromo_Fail()
    {
        // Failure timeline after Step4: drop at 1s, then at 1.15s the sound, fail label, swing
        // chain, falling frame and label fade-in. The frame is hidden and the label fades out at
        // 3.15s, the nudge comes at 4.15s, the rise at 4.35s, and the auto close about 3s later.
        yield return new WaitForSeconds(1f);

        // InExpo keeps the start of the 0.15s drop slow and makes it accelerate. The cast to
        // Vector2 sets Z to 0.
        _subjectObj.transform.DOLocalMove((Vector2)new Vector2(0f, -121f), _WAVE_TIME).SetEase(Ease.InExpo); //1 아래로 빠르게 이동(내려가는 속도) (키 보이스)    
        yield return new WaitForSeconds(_WAVE_TIME);

        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UPGRADE_FAIL);

        //실패 연출(승급창 벽에 부딪혀 오르지 못하며 승급색은 흩어지게 3프레임 연출, 승급 실패 문구 변경)
        OnInitFailLabel();

        // Resets the counter so the swing chain starts at case 1 on every failure.
        _failNum = 0;
        OnPlayFailLoopNecklace(); //2 좌우로 흔들림(흔들림 연출) (실패 보이스)

        // Over 1s, the frame slides to (-100,-700) while rotating 70 degrees relative to its
        // current angle (LocalAxisAdd), so the swing chain and the falling frame run at the same
        // time.
        _subjectFrameSprite.transform.DOLocalMove(new Vector3(-100f, -700f, 0f), 1f, true); //5 이동(퇴장할 방향으로 빠르게 이동)
        _subjectFrameSprite.transform.DOLocalRotate(new Vector3(0f, 0f, 70f), 1f, RotateMode.LocalAxisAdd); //4 회전

        // Started by name, so the fade can be stopped by name as well. It raises the label alpha
        // by 0.1 every 0.1s until it reaches 1.
        StartCoroutine("IePlayFailLabel");
        _skipBtnObj.SetActive(true);

        yield return new WaitForSeconds(2f); 
        SetActiveSubjectBox(false);
        // Fades the label alpha back down by 0.1 every 0.1s and then empties the result text.
        StartCoroutine("IePlayEndFailPromoInfo");
        yield return new WaitForSeconds(1f);

        _subjectObj.transform.DOLocalMove(new Vector3(0f, _subjectObj.transform.localPosition.y - 10f, 0f), 0.2f, true); //3프레임 이동 (키 보이스)

        yield return new WaitForSeconds(0.2f);

        ReturnUpLoopNecklace();

        // A 3s wait is used here, compared with 2s on success.
        StartCoroutine(ExitAuto(3f));
    }

    IEnumerator ShowNextStarReduceSize()
    {
        // Trace from 50x52: each pass subtracts 2 and waits 0.08s. Sizes 48x50 through 36x38 are
        // applied and a new pass starts each time. When the width reaches 34, it is not greater
        // than 34, so the size is set exactly to 34x35. That makes 8 passes, about 0.64s.
        _promotionWidth -= 2;
        _promotionHeight -= 2;

        yield return new WaitForSeconds(0.08f);

        if (_promotionWidth > 34)
        {
            SetNextGradeStar_Size(_promotionWidth, _promotionHeight);
            StartCoroutine(ShowNextStarReduceSize());
        }
        else
        {
            _promotionWidth = 34;
            _promotionHeight = 35;
            SetNextGradeStar_Size(_promotionWidth, _promotionHeight);
            yield return new WaitForSeconds(1f);
            // Reads the grade stored on the character object, not nextCharacterGrade, to place the
            // rating light.
            OnInitRatingEffect(_popupData.character.characterGrade);
        }
    }


    /// <summary>
    /// 승급 스티커에 바를 움직이게 한다.
    /// </summary>
    /// <param name="_n"></param>
    private void OnInitRatingEffect(CharacterGrade _n)
    {
        // Each listed grade moves the light cover to a fixed X offset while keeping its Y. Any
        // other grade value keeps the previous X, but the cover is still shown and animated.
        switch (_n)
        {
            case CharacterGrade.FIVE_STAR:
                OnChangePromotionRatingPosition(-64.7f);
                break;
            case CharacterGrade.FOUR_STAR:
                OnChangePromotionRatingPosition(-31f);
                break;
            case CharacterGrade.THREE_STAR:
                OnChangePromotionRatingPosition(2.5f);
                break;
            case CharacterGrade.TWO_STAR:
                OnChangePromotionRatingPosition(36f);
                break;
            case CharacterGrade.ONE_STAR:
                OnChangePromotionRatingPosition(70f);
                break;
        }

        //라이트 커버 효과 슬금하게 켜지기
        SetActivePromotionRatingLightCover(true);
        StartCoroutine("IeStartRatingEffect");
    }

    IEnumerator IeStartRatingEffect()
    {
        // Steps through the frame names ending in _01, _02 and _03 ({0:00} pads to two digits),
        // 0.1s apart, and then hides the cover, about 0.3s in total.
        for (int i = 1; i < 4; ++i)
        {
            OnChangePromotionRatingImage(string.Format("Fx_CharDetail_Pic_starlight_{0:00}", i));
            yield return new WaitForSeconds(0.1f);
        }

        SetActivePromotionRatingLightCover(false);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////////////////

    private void OnInitSubjectEffect()
    {
        // Stores 0.2 but applies alpha 0, so the first IePlaySubjectEffect pass adds 0.2 and
        // applies 0.4.
        _subjectEffectAlpha = 0.2f;
        OnChangeAlphaSubjectEffect(0f);
        ActiveSubjectEffect(true);
    }

    private void OnInitCharacterUpradeLabel()
    {
        _promotionLabelSize = 80;
        OnChangePromotionFondSize(_promotionLabelSize);
    }

    IEnumerator IePlaySubjectEffect()
    {
        // Each pass adds 0.2 and waits 0.1s. It restarts itself by name while the sum is below 1,
        // and then clamps to exactly 1 so float error cannot leave the alpha short of 1 or above
        // it.
        _subjectEffectAlpha += 0.2f;
        yield return new WaitForSeconds(0.1f);

        if (_subjectEffectAlpha < 1f)
        {
            OnChangeAlphaSubjectEffect(_subjectEffectAlpha);
            StartCoroutine("IePlaySubjectEffect");
        }
        else
        {
            _subjectEffectAlpha = 1f;
            OnChangeAlphaSubjectEffect(_subjectEffectAlpha);
        }
    }

    IEnumerator IePlaytLabelPromotion()
    {
        // Starting from 80 (OnInitCharacterUpradeLabel), 70 is applied and a new pass starts; 60
        // is not greater than 60, so the size is clamped to 60 after two passes.
        _promotionLabelSize -= 10;

        yield return new WaitForSeconds(0.05f);

        if (_promotionLabelSize > 60)
        {
            OnChangePromotionFondSize(_promotionLabelSize);
            StartCoroutine("IePlaytLabelPromotion");
        }
        else
        {
            _promotionLabelSize = 60;
            OnChangePromotionFondSize(_promotionLabelSize);
        }
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////////////////

    private void OnPlayFailLoopNecklace()
    {
        // Each call plays one swing in _WAVE_TIME. The clip's position and rotation and the rope's
        // opposite rotation shrink in amplitude from case to case. The rope tween's OnComplete
        // makes the next call.
        _failNum++;
        switch (_failNum)
        {
            case 1:
                _clipSprite.transform.DOLocalMoveX(3f, _WAVE_TIME);
                _clipSprite.transform.DOLocalRotate(new Vector3(0f, 0f, 8f), _WAVE_TIME );
                _lopeObj.transform.DOLocalRotate(new Vector3(0f, 0f, -8f), _WAVE_TIME ).OnComplete(OnPlayFailLoopNecklace);

                break;

            case 2:
                _clipSprite.transform.DOLocalMoveX(-2f, _WAVE_TIME);
                _clipSprite.transform.DOLocalRotate(new Vector3(0f, 0f, -7f), _WAVE_TIME );
                _lopeObj.transform.DOLocalRotate(new Vector3(0f, 0f, 7f), _WAVE_TIME ).OnComplete(OnPlayFailLoopNecklace);

                break;

            case 3:
                _clipSprite.transform.DOLocalMoveX(1f, _WAVE_TIME );
                _clipSprite.transform.DOLocalRotate(new Vector3(0f, 0f, 4f), _WAVE_TIME );
                _lopeObj.transform.DOLocalRotate(new Vector3(0f, 0f, -4f), _WAVE_TIME ).OnComplete(OnPlayFailLoopNecklace);

                break;

            case 4:
                _clipSprite.transform.DOLocalMoveX(-1f, _WAVE_TIME );
                _clipSprite.transform.DOLocalRotate(new Vector3(0f, 0f, -2f), _WAVE_TIME );
                _lopeObj.transform.DOLocalRotate(new Vector3(0f, 0f, 2f), _WAVE_TIME ).OnComplete(OnPlayFailLoopNecklace);
                break;

            case 5:
                _clipSprite.transform.DOLocalMoveX(1f, _WAVE_TIME );
                _clipSprite.transform.DOLocalRotate(new Vector3(0f, 0f, 2f), _WAVE_TIME );
                _lopeObj.transform.DOLocalRotate(new Vector3(0f, 0f, -2f), _WAVE_TIME ).OnComplete(OnPlayFailLoopNecklace);
                break;

            case 6:
                _clipSprite.transform.DOLocalMoveX(-1f, _WAVE_TIME );
                _clipSprite.transform.DOLocalRotate(new Vector3(0f, 0f, -2f), _WAVE_TIME );
                _lopeObj.transform.DOLocalRotate(new Vector3(0f, 0f, 2f), _WAVE_TIME ).OnComplete(OnPlayFailLoopNecklace);
                break;

            // Case 7 returns everything to zero. Its callback raises the counter to 8, which
            // matches no case, so the chain ends after seven swings, about 1.05s.
            case 7:
                _clipSprite.transform.DOLocalMoveX(0f, _WAVE_TIME );
                _clipSprite.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), _WAVE_TIME  );
                _lopeObj.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), _WAVE_TIME ).OnComplete(OnPlayFailLoopNecklace);
                break;
        }
    }

    private void ReturnUpLoopNecklace()
    {
        // Sends the whole subject to Y 700 over 1s, snapping to whole units, as the exit motion
        // for both outcomes.
        _subjectObj.transform.DOLocalMove(new Vector3(0f, 700f, 0f), 1f, true);
    }

    private void OnInitFailLabel()
    {
        EffectControl.Play_Alpha_From_To(_resultLabel.gameObject, 1f, 0f, 1f, UITweener.Style.Once);
        // Sets the failure text at size 60 directly, instead of the 80-to-60 shrink.
        _promotionLabelSize = 60;
        OnChangePromotionFondSize(_promotionLabelSize);
        SetPromotionInfoLabel(LocalizationControl.GetTextData(eTextPath_01.Lobby_RUI, eTextPath_02.Char_Upgrade, "Upgrade_Fail"), true);
    }
    IEnumerator IePlayFailLabel()
    {
        // Shares _promotionLabelAlpha with IePlayEndFailPromoInfo. Because the alpha is not reset
        // beforehand, the ramp starts from wherever the previous run left it.
        _promotionLabelAlpha += 0.1f;
        yield return new WaitForSeconds(0.1f);

        if (_promotionLabelAlpha < 1f)
        {
            OnChangePromotionLabelAlpha(_promotionLabelAlpha);
            StartCoroutine("IePlayFailLabel");
        }
        else
        {
            _promotionLabelAlpha = 1f;
            OnChangePromotionLabelAlpha(_promotionLabelAlpha);
        }
    }

    IEnumerator IePlayEndFailPromoInfo()
    {
        // Mirrors IePlayFailLabel in the other direction. Once the alpha reaches 0 or below, it is
        // clamped to 0 and the text is cleared.
        _promotionLabelAlpha -= 0.1f;
        yield return new WaitForSeconds(0.1f);

        if (_promotionLabelAlpha > 0f)
        {
            OnChangePromotionLabelAlpha(_promotionLabelAlpha);
            StartCoroutine("IePlayEndFailPromoInfo");
        }
        else
        {
            _promotionLabelAlpha = 0f;
            OnChangePromotionLabelAlpha(_promotionLabelAlpha);
            SetPromotionInfoLabel("");
        }
    }

    //자동 닫기
    IEnumerator ExitAuto(float waitTime = 3f)
    {
        yield return new WaitForSeconds(waitTime);
        // Close is only called if the popup's GameObject is still active when the wait ends.
        if (gameObject.activeSelf)
        {
            Close();
        }
    }

    private void KillAnimation()
    {
        // Kills tweens by target, then hides the wings, which the success path shows.
        _subjectObj.transform.DOKill();
        _clipSprite.DOKill();
        _subjectEffect_WhiteSprite.DOKill();
        _subjectFrameSprite.transform.DOKill();

        _charProfileTexture.DOKill();
        _gradeEffectSprite.DOKill();
        _nameLabel.DOKill();
        _starIconsTr.DOKill();

        _resultLabel.DOKill();

        _wingObj.SetActive(false);
    }

    /// <summary>
    /// 승급창 켜짐
    /// </summary>
    /// <param name="_flagActive"></param>
    public void ActivePoromotion(bool _flagActive)
    {
        _subjectObj.SetActive(_flagActive);
    }

    /// <summary>
    /// 승급창 위치 조정
    /// </summary>
    /// <param name="_vPos"></param>
    public void OnChangePromotionPosition(Vector3 _vPos)
    {
        _subjectObj.transform.localPosition = _vPos;
    }

    /// <summary>
    /// 승급 정보 라벨 바꾸기
    /// </summary>
    /// <param name="_sLabel"></param>
    public void SetPromotionInfoLabel(string _sLabel, bool flag = false)
    {
        _resultLabel.text = _sLabel;

        // True for failure. The secondary label is shown with a localized note in parentheses.
        // Otherwise its text is only emptied and its active state is left as it is.
        if (flag)
        {
            _resultFailLabel.gameObject.SetActive(true);
            _resultFailLabel.text = string.Format("({0})", LocalizationControl.GetTextData(eTextPath_01.Lobby_RUI, eTextPath_02.Character, "Intimacy_Up")); 
        }
        else
        {
            _resultFailLabel.text = "";
        }
    }

    /// <summary>
    /// 승급 라벨 폰트 크기 바꾸기
    /// </summary>
    /// <param name="_nNum"></param>
    public void OnChangePromotionFondSize(int _nNum)
    {
        _resultLabel.fontSize = _nNum;
    }

    /// <summary>
    /// 승급 라벨 알파값 조절
    /// </summary>
    /// <param name="_nNum"></param>
    public void OnChangePromotionLabelAlpha(float _nNum)
    {
        // Both labels are forced to white, so this sets their colour as well as their
        // transparency.
        _resultLabel.color = new Color(1f,1f,1f,_nNum);
        _resultFailLabel.color = new Color(1f, 1f, 1f, _nNum);
    }

    /// <summary>
    /// 승급 등급 라이트 커버 켜짐
    /// </summary>
    /// <param name="_flagActive"></param>
    public void SetActivePromotionRatingLightCover(bool _flagActive)
    {
        _gradeEffectSprite.gameObject.SetActive(_flagActive);
    }

    /// <summary>
    /// 승급 라팅 이동 위치
    /// </summary>
    /// <param name="PosX"></param>
    public void OnChangePromotionRatingPosition(float PosX)
    {
        // Changes only X. The existing Y is kept, and the Vector2 assignment sets Z to 0.
        _gradeEffectSprite.transform.localPosition = new Vector2(PosX, _gradeEffectSprite.transform.localPosition.y);
    }

    /// <summary>
    /// 승급 라팅 바꾸기
    /// </summary>
    /// <param name="_sImgaName"></param>
    public void OnChangePromotionRatingImage(string _sImgaName)
    {
        _gradeEffectSprite.spriteName = _sImgaName;
    }

    /// <summary>
    /// 승급창 의 별 크기
    /// </summary>
    /// <param name="w"></param>
    /// <param name="h"></param>
    public void SetNextGradeStar_Size(int w, int h)
    {
        // Requires _nextGradeStarSprite to have been set by SetNextGradeStar.
        _nextGradeStarSprite.SetDimensions(w, h);
    }

    /// <summary>
    /// 승급창 의 별들
    /// </summary>
    /// <param name="_faglActive"></param>
    public void ActivePromotionRating(bool _faglActive)
    {
        _nextGradeStarSprite.gameObject.SetActive(_faglActive);
    }

    /// <summary>
    /// 승급창 의 배경에 넣어줄려는 하얀 광원
    /// </summary>
    /// <param name="_flagActive"></param>
    public void ActiveSubjectEffect(bool _flagActive)
    {
        _subjectEffect_WhiteSprite.gameObject.SetActive(_flagActive);
    }

    /// <summary>
    /// 승급창 의 배경에 넣어줄려는 하얀 광원의 알파값조절
    /// </summary>
    /// <param name="_nNum"></param>
    public void OnChangeAlphaSubjectEffect(float _nNum)
    {
        _subjectEffect_WhiteSprite.color = new Color(1f, 1f, 1f, _nNum);
    }

    public void SetActiveSubjectBox(bool _flagActive)
    {
        _subjectFrameSprite.gameObject.SetActive(_flagActive);
    }

    /// <summary>
    /// 이 창의 기본 환경설정
    /// </summary>
    private void Clear()
    {
        // Restores the starting layout before each run, because the previous run's tweens moved,
        // rotated and hid these objects.
        _wingObj.SetActive(false);
        IsDoingAction = true;
        _skipBtnObj.SetActive(false);
        _subjectObj.SetActive(true);
        _resultLabel.gameObject.SetActive(false);
        _resultFailLabel.gameObject.SetActive(false);
        _subjectEffect_WhiteSprite.gameObject.SetActive(false);
        SetActiveSubjectBox(true);
        SetActivePromotionRatingLightCover(false);
        // These are the positions that Step1 and the failure path animate from; the rope and frame
        // rotations are reset to zero below.
        _subjectObj.transform.localPosition = new Vector2(-150f, 620f);
        _subjectFrameSprite.transform.localPosition = new Vector2(0f, 235f);
        _lopeObj.transform.localPosition = new Vector2(0f, 504f);
        _subjectEffect_WhiteSprite.transform.localPosition = new Vector2(0f, -10f);
        _lopeObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
        _clipSprite.transform.localRotation = Quaternion.Euler(Vector3.zero);
        _subjectFrameSprite.transform.localRotation = Quaternion.Euler(Vector3.zero);
    }

}
