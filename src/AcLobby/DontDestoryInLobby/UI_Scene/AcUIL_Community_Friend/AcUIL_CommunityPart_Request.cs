/*
 * Lists friend requests that other users have sent to this player and offers a button that rejects
 * all of them. _ChangePart disables the delete button, loads the received requests into
 * AcPlayerInfo.p_listReceiveRequests and calls UpdateList. UpdateList shows either the scroll view
 * with delete enabled or the no-data label. Rejecting all goes through a confirm box. On success
 * it empties that shared list and redraws through the community UI's request part.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_CommunityPart_Request : AcUIPart
{
    private GameObject _goNoData;
    private AcUIButton _goBtnDelete;
    
    private AcUIScrollView _scr;

    //----------------------------------------------------------------
    // MonoBehaviour
    //----------------------------------------------------------------
    private void Awake()
    {
        AcGameObject.FindComponent<AcUIScrollView>(gameObject, "ScrollView", ref _scr);
        // EventClick returns the button GameObject. Its AcUIButton is kept so the delete button
        // can be enabled or disabled by list state.
        _goBtnDelete = AcUIButton.EventClick(gameObject, "Button_Delete", OnClick_Btn_Delete).GetComponent<AcUIButton>();
        
        _goNoData = AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_NoData", "SB_CM_014").gameObject;
        AcSingleton<AcUIManager>.Instance.SetUILabel(_goBtnDelete.gameObject, "Label", "SB_CM_054");

        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Title", "SB_CM_007");
    }

    private void Start()
    {
        // Item prefab for the scroll view; UpdateList binds the request data to items built from
        // it.
        _scr.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_Community_RequestItem"));
    }
    
    //----------------------------------------------------------------
    // Override
    //----------------------------------------------------------------
    public override void _ChangePart()
    {
        // Delete stays disabled until the reply shows there is something to reject.
        _goNoData.SetActive(true);
        _goBtnDelete.Enable(false);

        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);

        RequestDelegate.request<CommunityApi.RequestListResult>(CommunityApi.AllReceiveRequests(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum),
        (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false);

            // On failure the cache and the list are left untouched; only the error box is shown.
            if (err != null)
            {
                AcLogger.LogError(err.message);
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("서버 요청이 실패했습니다.\\n네트워크 상태를 점검해주세요."), LocalizationDB.Dynamic("알림"), AcE_MESSAGE_BOX_TYPE.ERROR_OK);
                return;
            }

            // Clearing first leaves the cache empty when the server sends no list; otherwise the
            // response list replaces it.
            AcSingleton<AcPlayerInfo>.Instance.p_listReceiveRequests.Clear();
            if (res.userRequestList != null)
            {
                AcSingleton<AcPlayerInfo>.Instance.p_listReceiveRequests = res.userRequestList;
                AcSingleton<AcPlayerInfo>.Instance.p_listReceiveRequests.Sort(AcSingleton<AcPlayerInfo>.Instance.SortByDateTime);
            }

            UpdateList();
        });
    }

    public override void _ClosePart()
    {
    }

    public override bool _OnBack()
    {
        return false;
    }

    //----------------------------------------------------------------
    // Private Func
    //----------------------------------------------------------------
    private void OnClick_Btn_Delete()
    {
        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("SB_CM_055", AcE_MESSAGE_BOX_TYPE.OK_CANCEL, (type) =>
        {
            // Any other choice closes the box without a server call.
            if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.OK) 
            {
                AcSingleton<AcUIManager>.Instance.p_loading.Show(true);

                RequestDelegate.request<CommunityApi.RequestListResult>(CommunityApi.RejectAll(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum),

                (err, res) =>
                {
                    AcSingleton<AcUIManager>.Instance.p_loading.Show(false);

                    // A failed reject is only logged; the cached requests and the list stay as
                    // they were.
                    if (err != null)
                    {
                        AcLogger.LogError(err.message);
                        return;
                    }

                    AcSingleton<AcPlayerInfo>.Instance.p_listReceiveRequests.Clear();
                    // The redraw goes through the community UI's request part rather than through
                    // this instance directly.
                    AcSingleton<AcUIManager>.Instance.p_communityUI.p_partRequest.UpdateList();
                });
            }
        });
        
    }

    //----------------------------------------------------------------
    // Public Func
    //----------------------------------------------------------------
    public void UpdateList()
    {
        List<RequestInformation> reqInfoList = AcSingleton<AcPlayerInfo>.Instance.p_listReceiveRequests;
        // A null list is treated the same as an empty one: no data label, hidden list, delete
        // disabled.
        if (reqInfoList == null || reqInfoList.Count <= 0)
        {
            _goNoData.SetActive(true);
            _scr.gameObject.SetActive(false);
            _goBtnDelete.Enable(false);
            return;
        }

        _scr.gameObject.SetActive(true);
        _goBtnDelete.Enable(true);
        _goNoData.SetActive(false);

        // Binds the shared cache list itself to the scroll view.
        _scr.SetData<RequestInformation>(reqInfoList);
    }
}
