/*
 * Pages through promotion notices stored on the player info. It draws at once from the stored
 * list, then again when the server replies. Prev and next move through the pages within bounds.
 * Closing on the first lobby visit starts the reward check.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 공지 팝업: 서버의 공지를 한 장씩 보여준다. 로비 첫 입장에 열리고, 닫히면 로비 입장 이벤트(미수령 보상, 휴면, 이벤트 팝업)가 이어진다.
/// </summary>
public class AcUIL_NoticePopup : AcUIPopup
{
    private UITexture _noticeTexture;
    private UILabel _pageLabel;
    private GameObject _emptyObj;
    private AcNoticeTextureLoader _textureLoader;
    private List<Notice> _notices = new List<Notice>();
    private int _index;

    protected override void _Awake()
    {
        AcGameObject.FindComponent(gameObject, "Texture_Notice", ref _noticeTexture);
        AcGameObject.FindComponent(gameObject, "Label_Page", ref _pageLabel);
        AcGameObject.FindComponent(gameObject, "NoticeTextureLoader", ref _textureLoader);
        _emptyObj = AcGameObject.FindChild(gameObject, "NoData");
        AcUIButton.EventClick(gameObject, "Btn_Prev", () => ShowNotice(_index - 1), AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(gameObject, "Btn_Next", () => ShowNotice(_index + 1), AcE_SOUND_FX_TYPE.UI_BTN);
    }

    protected override void _SetData(object data)
    {
        // Draws first from the stored list, which may be empty or out of date, so the popup isn't
        // blank while the request runs.
        ShowNotice(0);
        NoticeApi.RequestNotice(NoticeType.PROMOTION, res =>
        {
            // Stores the reply on the player info, so later openings start with these notices.
            AcSingleton<AcPlayerInfo>.Instance.p_promotionNotice = res.notices;
            ShowNotice(0);
        });
    }

    private void ShowNotice(int index)
    {
        _notices = AcSingleton<AcPlayerInfo>.Instance.p_promotionNotice ?? new List<Notice>();
        // Keeps the page in range: with 3 notices, 3 becomes 2 and -1 becomes 0; with none, the
        // page is 0.
        _index = Mathf.Clamp(index, 0, Mathf.Max(0, _notices.Count - 1));
        _emptyObj.SetActive(_notices.Count == 0);
        _noticeTexture.gameObject.SetActive(_notices.Count > 0);
        // Pages are shown starting at 1, e.g. "1/3"; with no notices the label is empty.
        _pageLabel.text = _notices.Count == 0 ? string.Empty : string.Format("{0}/{1}", _index + 1, _notices.Count);
        if (_notices.Count > 0)
            StartCoroutine(_textureLoader.LoadTexture(_notices[_index], texture => _noticeTexture.mainTexture = texture, true));
    }

    protected override void _Close()
    {
        // The reward check runs only when this is the first lobby entry.
        if (AcSingleton<AcPlayerInfo>.Instance.isFirstLobby)
            AcSingleton<AcPlayerInfo>.Instance.CheckRewardAsset();
    }
}
