/*
 * Scroll-view cell for one archive entry. _Init caches the child sprites and labels and hooks the
 * click. SetData first resets every indicator with Clear, then shows the clear, timer or
 * expiration state from the bound AcArchiveItemInfo. It stores that info only at the end, so the
 * click handler can tell placeholders and unbound cells from real episodes. Clicks route to the
 * detail scene or the archive popup, depending on clear state, progress status and remaining time.
 */
using System;
using UnityEngine;

public class AcUIL_AglaiaPassArchiveItem : AcUIScrollViewItem
{
    private UITexture _itemTexture;
    private GameObject _selectedSprite;
    private UILabel _titleLabel;

    private GameObject _conditionObject;

    //Done
    private GameObject _clearBackgroundSprite;
    private GameObject _clearMarkSprite;

    //Lock
    private GameObject _expirationBackgroundSprite;
    private GameObject _expirationMarkSprite;
    private AcUIL_ExpiredTimeLabel _expiredTimeLabel;
    
    //바인드된 데이터
    private AcArchiveItemInfo _bindItemInfo;

    /// <summary>
    /// Must run before SetData or Clear, since both use these cached references. All condition
    /// sprites and the time label are found under the Condition child.
    /// </summary>
    protected override void _Init()
    {
        _itemTexture = GetComponent<UITexture>();

        _selectedSprite = AcGameObject.FindChild(gameObject, "Sprite_Selected");

        AcGameObject.FindComponent(gameObject, "Label_Title", out _titleLabel);

        _conditionObject = AcGameObject.FindChild(gameObject, "Condition");
        _clearBackgroundSprite = AcGameObject.FindChild(_conditionObject, "Sprite_Bg_Clear");
        _clearMarkSprite = AcGameObject.FindChild(_conditionObject, "Sprite_Clear");
        _expirationBackgroundSprite = AcGameObject.FindChild(_conditionObject, "Sprite_Bg_Expiration");
        _expirationMarkSprite = AcGameObject.FindChild(_conditionObject, "Sprite_Expiration");
        AcGameObject.FindComponent(_conditionObject, "Label_Time", out _expiredTimeLabel);

        GetComponent<AcUIButton>().EventClick(OnClickItem, AcE_SOUND_FX_TYPE.UI_BTN);
    }

    /// <summary>
    /// Resets every indicator and unbinds the data, so a reused cell shows nothing from its
    /// previous entry.
    /// </summary>
    private void Clear()
    {
        _bindItemInfo = null;
        _titleLabel.text = string.Empty;
        _clearBackgroundSprite.SetActive(false);
        _clearMarkSprite.SetActive(false);
        _expiredTimeLabel.Clear(true);
        _expirationBackgroundSprite.SetActive(false);
        _expirationMarkSprite.SetActive(false);
        _conditionObject.SetActive(false);
        _selectedSprite.SetActive(false);
    }

    /// <summary>
    /// Data that is not an AcArchiveItemInfo is ignored, and the cell keeps its current display and
    /// binding.
    /// </summary>
    public override void SetData(object data)
    {
        if (data is AcArchiveItemInfo _info)
        {
            Clear();

            SetTexture(_info.episode);

            // The episode-0 placeholder stops here with only its texture and no binding.
            // OnClickItem then treats it as unbound.
            if (_info.notice == null && _info.ticket == null)
                return;

            _conditionObject.SetActive(true);
            _titleLabel.text = _info.ticket == null ? string.Empty : _info.ticket.goods.GetName();

            _selectedSprite.SetActive(AcSingleton<AcAglaiaPassManager>.Instance.IsActiveAglaiaPass(_info.episode));
      
            if (_info.progress != null)
            {
                // A clear result takes priority over status. Status 1 adds the clear background
                // and a timer, and status 0 adds a timer and the expiration background.
                if (_info.isClear == true)
                {
                    _clearBackgroundSprite.SetActive(true);
                    _clearMarkSprite.SetActive(true);
                }
                else if (_info.progress.status == 1)
                {
                    _clearBackgroundSprite.SetActive(true);
                    SetTimer(_info.progress.expireDtm);
                }
                else if (_info.progress.status == 0)
                {
                    SetTimer(_info.progress.expireDtm);
                    
                    _expirationBackgroundSprite.SetActive(true);

                    if (_expiredTimeLabel.isActiveAndEnabled == false)
                        _expirationMarkSprite.SetActive(false);
                }

                //만료시간이 지나면 강제만료
                if (_info.progress.expireDtm < DateTime.Now && _clearMarkSprite.gameObject.activeSelf == false)
                {
                    SetTimer(_info.progress.expireDtm);

                    _expirationBackgroundSprite.SetActive(true);
                    _expirationMarkSprite.SetActive(true);
                }
            }

            _bindItemInfo = _info;
        }
    }

    #region 클릭 이벤트
    /// <summary>
    /// Reserves the archive as the scene to return to, then opens the detail scene or the popup. A
    /// progress status other than LOCK or ACTIVE does nothing beyond the reservation. An unbound
    /// cell or the episode-0 placeholder shows a message instead.
    /// </summary>
    private void OnClickItem()
    {
        if (_bindItemInfo != null && _bindItemInfo.episode != 0)
        {
            AcSingleton<AcUIManager>.Instance.SetReservationScene(AcE_UI_SCENE.L_AglaiaPass_Archive, AcE_UI_PART.None);

            //완료
            if (_bindItemInfo.isClear == true)
            {
                AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_AglaiaPass_Detail);
                // A cleared entry always has progress, because the archive marks an entry clear
                // only when progress is not null.
                AcSingleton<AcUIManager>.Instance.p_aglaiaPassDetail.SetData(_bindItemInfo.progress.episode, AcE_AGLAIA_PASS_STATUS.CLEAR, false, false, true);
            }
            else if (_bindItemInfo.progress != null)
            {
                switch (AcEnum.ConvertInt<AcE_AGLAIA_PASS_STATUS>(_bindItemInfo.progress.status))
                {
                    case AcE_AGLAIA_PASS_STATUS.LOCK:
                        {
                            //만료시간이 남았다면, 팝업노출
                            if ((_bindItemInfo.progress.expireDtm - DateTime.Now).TotalSeconds > 0)
                                AcSingleton<AcUIPopupManager>.Instance.p_aglaiaPassArchive.SetData(new Tuple<AcArchiveItemInfo, bool>(_bindItemInfo, false));

                            //만료시간이 지났다면 만료 상태로 상세 페이지로 바로 이동
                            else
                            {
                                AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_AglaiaPass_Detail);
                                AcSingleton<AcUIManager>.Instance.p_aglaiaPassDetail.SetData(_bindItemInfo.progress.episode, AcE_AGLAIA_PASS_STATUS.EXPIRED, false, false, true);
                            }
                        }
                        break;
                    case AcE_AGLAIA_PASS_STATUS.ACTIVE:
                        {
                            AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_AglaiaPass_Detail);
                            AcSingleton<AcUIManager>.Instance.p_aglaiaPassDetail.SetData(_bindItemInfo.progress.episode, AcE_AGLAIA_PASS_STATUS.ACTIVE, false, false, true);
                        }
                        break;
                }
            }
            else
            {
                // Entries with no progress record open the popup with the flag set to true.
                // Entries that are still locked use false.
                AcSingleton<AcUIPopupManager>.Instance.p_aglaiaPassArchive.SetData(new Tuple<AcArchiveItemInfo, bool>(_bindItemInfo, true));
            }

            return;
        }
        else
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("SB_AP_56"));
    }
    #endregion 클릭 이벤트
    
    #region Utils
    /// <summary>
    /// The episode is zero-padded to two digits: 3 loads "AglaiaPass_03", and the placeholder 0
    /// loads "AglaiaPass_00". A negative episode keeps the previous texture.
    /// </summary>
    private void SetTexture(int episode)
    {
        if (episode >= 0)
            _itemTexture.mainTexture = AcSingleton<AcResourceManager>.Instance.LoadTexture2D($"AglaiaPass_{episode:00}");
    }

    private void SetTimer(DateTime expireTime)
    {
        if (_expiredTimeLabel != null)
            _expiredTimeLabel.SetTimer(expireTime, true);
    }

    #endregion Utils
}
