// 방송 소개 탭: 설명만 보여주고 방 목록 버튼은 숨긴다.
public class BroadcastIs : ContainerSubView
{
    private const string SUBVIEW_TEXT = "BSBC_BSLive_Main_WhatIs";

    protected override void OnShow()
    {
        gameObject.SetActive(true);
        Lobby_Panel<BroadcastPanel>.inst.SetPanelUI(LocalizationDB.Dynamic(SUBVIEW_TEXT), string.Empty);
        Lobby_Panel<BroadcastPanel>.inst.SetButtonActive(false);
    }

    protected override void OnClose()
    {
        gameObject.SetActive(false);
    }
}
