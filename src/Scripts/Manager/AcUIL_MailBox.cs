/*
 * Lists the server's mails as copies of a hidden item template, and acts on each mail. Opening the
 * screen fetches the list while the loading indicator shows. Read, receive and delete each edit
 * the Mail objects in _mails after the server answers, then rebuild the whole list through
 * UpdateData. Each rebuild also recomputes the new-mail flag and the nav bar's red dot.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// UIL_MailBox 화면: 서버의 우편 목록. 우편을 읽고, 첨부를 받고, 지운다.
/// </summary>
public class AcUIL_MailBox : AcUIScene
{
    private UIGrid _grid;
    private GameObject _itemObj;
    private GameObject _emptyObj;
    private UILabel _detailTitleLabel;
    private UILabel _detailMessageLabel;
    /// <summary>
    /// Holds only the clones made by UpdateData, so the next rebuild can destroy them; the template
    /// is never added.
    /// </summary>
    private readonly List<GameObject> _itemList = new List<GameObject>();
    private List<Mail> _mails = new List<Mail>();

    public override void _Awake()
    {
        AcGameObject.FindComponent(gameObject, "Grid", ref _grid);
        _itemObj = AcGameObject.FindChild(gameObject, "Item");
        _itemObj.SetActive(false);
        _emptyObj = AcGameObject.FindChild(gameObject, "NoData");
        GameObject detail = AcGameObject.FindChild(gameObject, "Detail");
        AcGameObject.FindComponent(detail, "Label_Title", ref _detailTitleLabel);
        AcGameObject.FindComponent(detail, "Label_Message", ref _detailMessageLabel);
    }

    public override void _ChangeScene(AcE_UI_PART partType)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);
        RequestDelegate.request<MailApi.MailsResult>(MailApi.mails(), (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
            // On error the list, the detail labels and the items stay as they were.
            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }
            // A missing list becomes empty, so the NoData object shows.
            _mails = res.mails ?? new List<Mail>();
            _detailTitleLabel.text = _detailMessageLabel.text = string.Empty;
            UpdateData();
        });
    }

    private void UpdateData()
    {
        // Rebuilding from scratch keeps every item's buttons bound to a Mail that is still in
        // _mails.
        _itemList.ForEach(x => Destroy(x));
        _itemList.Clear();
        foreach (Mail mail in _mails)
        {
            GameObject item = Instantiate(_itemObj, _grid.transform);
            item.name = "Mail_" + mail.mailNum;
            item.SetActive(true);
            AcSingleton<AcUIManager>.Instance.SetUILabel(item, "Label_Title", mail.title, false);
            AcSingleton<AcUIManager>.Instance.SetUILabel(item, "Label_Goods", mail.goods == null ? string.Empty : mail.goods.GetName() + " x" + mail.goods.amount, false);
            AcGameObject.FindChild(item, "Sprite_New").SetActive(!mail.read);
            // Each lambda captures the loop's mail, and C# foreach gives every iteration its own
            // variable.
            AcUIButton.EventClick(item, "Btn_Read", () => Read(mail), AcE_SOUND_FX_TYPE.UI_BTN);
            AcUIButton.EventClick(item, "Btn_Receive", () => Receive(mail), AcE_SOUND_FX_TYPE.UI_BTN).SetActive(mail.goods != null && !mail.received);
            AcUIButton.EventClick(item, "Btn_Delete", () => Delete(mail), AcE_SOUND_FX_TYPE.UI_BTN);
            _itemList.Add(item);
        }
        _grid.Reposition();
        _emptyObj.SetActive(_mails.Count == 0);
        // The new-post flag stays true while any mail is unread; for example, reading the last
        // unread mail clears the red dot.
        AcSingleton<AcPlayerInfo>.Instance.SetNewPostArrived(_mails.Exists(x => !x.read));
        AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.RefreshRedDot();
    }

    private void Read(Mail mail)
    {
        _detailTitleLabel.text = mail.title;
        _detailMessageLabel.text = mail.message;
        // Mail that is already read only fills the detail, with no server call.
        if (mail.read)
            return;
        RequestDelegate.request<MailApi.MailsResult>(MailApi.read(mail.mailNum), (err, res) =>
        {
            if (err != null)
                return;
            mail.read = true;
            UpdateData();
        });
    }

    private void Receive(Mail mail)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);
        RequestDelegate.request<MailApi.RecvAttachmentResult>(MailApi.recvAttachment(mail.mailNum), (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
            if (err != null)
                return;
            // A received mail is also marked read, so its New marker and the unread flag drop in
            // the rebuild.
            mail.read = mail.received = true;
            // 받은 것은 구매와 같이 인벤토리와 재화 바에 반영한다 (재화는 응답의 userAsset)
            AcSingleton<AcPlayerInfo>.Instance.p_invenManager.Update(res.provideResult?.invenGoods, true);
            AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.GoodsListRefresh();
            UpdateData();
            // The reward popup shows the mail's own goods, not the response.
            AcSingleton<AcUIPopupManager>.Instance.p_mailBoxReward.SetData(mail.goods);
        });
    }

    private void Delete(Mail mail)
    {
        RequestDelegate.request<MailApi.MailsResult>(MailApi.delete(mail.mailNum), (err, res) =>
        {
            if (err != null)
                return;
            // The mail is removed by reference from the fetched list; the detail labels keep the
            // deleted mail's text.
            _mails.Remove(mail);
            UpdateData();
        });
    }
}
