/*
 * Lobby banner strip built from a list of banner infos, using a pool of texture items. A banner
 * with a product opens the purchase popup. Any other banner opens the event banner popup with that
 * one banner, given without a product, so clicking inside that popup does nothing.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 로비 왼쪽의 이벤트 배너 목록. 상품 배너를 누르면 구매 팝업을, 이벤트 배너를 누르면 이벤트 배너 팝업을 연다.
/// </summary>
public class AcUIL_Lobby_EventBanner : MonoBehaviour
{
    public class BannerInfo
    {
        public ProductName productName;
        public AcBannerConfig bannerConfig;
        public Product product;
        public AttendanceEventRecord attendanceEventRecord;
    }

    private const string BANNER_ITEM_PREFAB = "UIL_Lobby_EventBanner_Item";

    private UIGrid _grid;
    private readonly List<UITexture> _items = new List<UITexture>();

    private void Awake()
    {
        AcGameObject.FindComponent(gameObject, "Grid", ref _grid);
    }

    public void SetData(List<BannerInfo> infos)
    {
        // With no infos the whole strip is hidden.
        gameObject.SetActive(infos.Count > 0);
        // The pool grows to the needed size and never shrinks; extra items are hidden below.
        for (int i = _items.Count; i < infos.Count; i++)
            _items.Add(AcSingleton<AcUIManager>.Instance.CreateUI<UITexture>(_grid.transform, BANNER_ITEM_PREFAB));

        for (int i = 0; i < _items.Count; i++)
        {
            _items[i].gameObject.SetActive(i < infos.Count);
            if (i >= infos.Count)
                continue;
            // A local in each loop pass, so each click closure holds its own banner.
            BannerInfo info = infos[i];
            _items[i].mainTexture = info.bannerConfig.GetTexture();
            AcUIButton.EventClick(_items[i].gameObject, () =>
            {
                if (info.product != null)
                    AcSingleton<AcUIPopupManager>.Instance.p_purchase.SetData(new AcUIL_Purchase_Popup.PopupData { product = info.product });
                else
                    AcSingleton<AcUIPopupManager>.Instance.p_eventBanner.SetData(new List<AcUIL_EventBannerPopup_Base.PopupInfo> { new AcUIL_EventBannerPopup_Base.PopupInfo { bannerConfig = info.bannerConfig } });
            }, AcE_SOUND_FX_TYPE.UI_BTN);
        }
        // Repositions after items are shown or hidden, so hidden items leave no gaps.
        _grid.Reposition();
    }
}
