/*
 * Base for event banner popups. It is given a list of banners and shows them one at a time from a
 * queue. Each close marks the current banner as shown and moves on to the next, and the popup only
 * really closes when the queue is empty. Clicking a banner that has a product opens the purchase
 * popup instead.
 */
using System.Collections.Generic;
using BlackSurvival.Model;

/// <summary>
/// 이벤트 배너 팝업. 받은 배너를 하나씩 보여주고, 닫은 배너는 이번 접속 동안 다시 띄우지 않는다.
/// </summary>
public abstract class AcUIL_EventBannerPopup_Base : AcUIPopup
{
    public class PopupInfo
    {
        public Product product;
        public AcBannerConfig bannerConfig;
    }

    private readonly Queue<PopupInfo> _infoQueue = new Queue<PopupInfo>();
    private PopupInfo _current;
    private UITexture _texBanner;

    protected override void _Awake()
    {
        AcGameObject.FindComponent(gameObject, "Texture_Banner", ref _texBanner);
        AcUIButton.EventClick(_texBanner.gameObject, OnClick_Banner, AcE_SOUND_FX_TYPE.UI_BTN);
    }

    protected override void _SetData(object data)
    {
        // The data list must hold at least one PopupInfo, since ShowNext dequeues right away.
        _infoQueue.Clear();
        ((List<PopupInfo>)data).ForEach(_infoQueue.Enqueue);
        ShowNext();
    }

    public override void Close()
    {
        // Marking the banner in the player's flags keeps it from being shown again.
        AcSingleton<AcPlayerInfo>.Instance.p_needShowEventBannerPopup[_current.bannerConfig.GetProductName()] = false;
        if (_infoQueue.Count > 0)
            ShowNext();
        else
            base.Close();
    }

    protected override void _Close() { }

    private void ShowNext()
    {
        _current = _infoQueue.Dequeue();
        _texBanner.mainTexture = _current.bannerConfig.GetTexture();
    }

    private void OnClick_Banner()
    {
        if (_current.product == null)
            return;
        Product product = _current.product;
        // Emptying the queue first makes the Close below close the whole popup, not move on to the
        // next banner.
        _infoQueue.Clear();
        Close();
        // The product is copied out first because Close changes _current.
        AcSingleton<AcUIPopupManager>.Instance.p_purchase.SetData(new AcUIL_Purchase_Popup.PopupData { product = product });
    }
}
