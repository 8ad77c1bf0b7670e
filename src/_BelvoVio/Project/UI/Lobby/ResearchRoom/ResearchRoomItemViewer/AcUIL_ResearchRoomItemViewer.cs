using System;
using System.Collections.Generic;

using UnityEngine;

using BlackSurvival;
using BlackSurvival.Model;
using BlackSurvival.Resource;


// 각 화면에서 Anchor 를 사용해 GameObject의 크기를 런타입에서 조절합니다.
// Scroll Area는 이 Runtime Size에 따라 Anchor 그려지는게 달라지기 때문에 창의적인(?) 예외처리가 필요했습니다.
// 따라서 UI내의 모든 Scroll View에서 necessaryAdjustFirstItem 설정을 해주었습니다.

public class AcUIL_ResearchRoomItemViewer : MonoBehaviour
{
    private AcUIScrollView                                                      _scrollView;                        // 스크롤 뷰

    private const string                                                        RESEARCH_ROOM_ITEM_PREFABS = "UIL_ResearchRoom_Item";       // 뷰 아이템 프리팹 명

    private GameObject                                                          _leftAnchor;                        // 좌측 앵커

    private GameObject                                                          _rightAnchor;                       // 우측 앵커

    private long                                                                _bindLabNumber;
    private AcE_VIEWER_TYPE                                                     _bindViewerType;

    // 뷰 아이템 리스트

    private List<Tuple<Texture, string, bool, bool, object>> 
                                                                                _backgroundInfoList = new List<Tuple<Texture, string, bool, bool, object>>();
    private List<Tuple<Texture, string, bool, bool, object>>
                                                                                _furnitureInfoList = new List<Tuple<Texture, string, bool, bool, object>>();
    private List<Tuple<Texture, string, bool, bool, object>>
                                                                                _avatarInfoList = new List<Tuple<Texture, string, bool, bool, object>>();

    public void Init(GameObject leftAnchor, GameObject rightAnchor)
    {
        AcGameObject.FindComponent(gameObject, "ScrollView", ref _scrollView);
        _scrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab(RESEARCH_ROOM_ITEM_PREFABS));

        AcUIButton.EventClick(gameObject, "Btn_Close", Close, AcE_SOUND_FX_TYPE.UI_BTN);

        _leftAnchor = leftAnchor;
        _rightAnchor = rightAnchor;
    }

    // 뷰 아이템 리스트 초기화
    public void InitList(List<BackgroundType> backgroundList, List<FurnitureType> furnitureList
        , List<InvenGoods> avatarList
        , long labNum = 0)
    {

        _bindViewerType = AcE_VIEWER_TYPE.NONE;
        _bindLabNumber = labNum;

        if(null != backgroundList)
        {
            _backgroundInfoList.Clear();
            foreach (BackgroundType type in backgroundList)
            {
                AcThumbnailGoodsResource resource = GoodsResource.Get(GoodsType.BACKGROUND, type.p_type) as AcThumbnailGoodsResource;

                LabGoods labGoods = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetThemeLab();
                InvenGoods invenGoods = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetInvenGoods(GoodsType.BACKGROUND, type.p_type);
            
                _backgroundInfoList.Add(new Tuple<Texture, string, bool, bool, object>(resource?.GetThumTexture(), LocalizationDB.Dynamic($"GoodsName/{GoodsType.BACKGROUND}/{type.p_type}"), labGoods.bgSubType == type.p_type, invenGoods != null, type) );
            }
        }


        if (null != furnitureList)
        {
            _furnitureInfoList.Clear();
            foreach(FurnitureType  type in furnitureList)
            {
                AcThumbnailGoodsResource resource = GoodsResource.Get(GoodsType.FURNITURE, type.p_type) as AcThumbnailGoodsResource;

                _furnitureInfoList.Add(new Tuple<Texture, string, bool, bool, object>(resource?.GetThumTexture(), LocalizationDB.Dynamic($"Furniture/Name/{type.p_code}"),
                                        AcSingleton<AcPlayerInfo>.Instance.p_furnitureManager.Exist(_bindLabNumber, type), true, type));
            }
        }

        if(null != avatarList)
        {
            _avatarInfoList.Clear();
            foreach(InvenGoods data in avatarList)
            {
                AcThumbnailGoodsResource resource = data.ResourceMeta<AcThumbnailGoodsResource>();

                AvatarType type = GameDB.product.FindAvatar(data.subType);

                _avatarInfoList.Add(new Tuple<Texture, string, bool, bool, object>(resource.GetThumTexture(), data.GetName(), SDCharacterManager.Instance.Exist(_bindLabNumber, type.p_code), true, type));
            }
        }
    }

    // 뷰어 TYPE에 따라 프리팹 세팅
    public void SetData(AcE_VIEWER_TYPE type, bool isForceReposition = true)
    {
        // 해당 GameObject 활성화 및 네비게이션 바 비활성화 상태로 설정
        gameObject.SetActive(true);
        SetReverseButton(true);
        SetActiveNavi(false);

        _bindViewerType = type;

        // 각 화면에서 Anchor 를 사용해 GameObject의 크기를 런타입에서 조절합니다.
        // Scroll Area는 이 Runtime Size에 따라 Anchor 그려지는게 달라지기 때문에 창의적인(?) 예외처리가 필요했습니다.
        // 따라서 UI내의 모든 Scroll View에서 necessaryAdjustFirstItem 설정을 해주었습니다.
        switch (type)
        {
            case AcE_VIEWER_TYPE.BACKGROUND:    _scrollView.SetData(_backgroundInfoList, isForceReposition);    break;
            case AcE_VIEWER_TYPE.FURNITURE:     _scrollView.SetData(_furnitureInfoList, isForceReposition);     break;
            case AcE_VIEWER_TYPE.AVATAR:        _scrollView.SetData(_avatarInfoList, isForceReposition);        break;
        }
    }

    // 좌우 반전 버튼 활성화 미 비활성화
    private void SetReverseButton(bool isActive)
    {
        switch (AcSingleton<AcUIManager>.Instance.p_curUIScene)
        {
            // 리서치룸의 좌우 버튼 설정
            case AcE_UI_SCENE.L_ResearchRoom:
                AcSingleton<AcUIManager>.Instance.p_researchRoom.SetReverseButton(isActive);
                break;

            // SD룸의 좌우 버튼 설정
            case AcE_UI_SCENE.L_SDRoom:
                AcSingleton<AcUIManager>.Instance.p_sdRoom.SetReverseButton(isActive);
                break;
        }
    }

    // 씬에 따른 네비게이션 활성화 미 비활성화
    private void SetActiveNavi(bool isActive)
    {
        switch (AcSingleton<AcUIManager>.Instance.p_curUIScene)
        {
            // 리서치룸의 네비게이션 설정
            case AcE_UI_SCENE.L_ResearchRoom:
                AcSingleton<AcUIManager>.Instance.p_researchRoom.SetActiveNavi(isActive);
                break;

            // SD룸의 UI 설정
            case AcE_UI_SCENE.L_SDRoom:
                AcSingleton<AcUIManager>.Instance.p_sdRoom.SetActiveUI(isActive);
                break;
        }
    }

    // 좌우 반전 버튼 사용 시 가구, 배경 창 좌우 반전
    public void SwapPosition()
    {
        // 캐릭터 좌우 반전 버튼이 지원되지 않는 UI 씬인 경우 함수 실행 취소
        if ((null == _leftAnchor) || (null == _rightAnchor))
        {
            return;
        }

        // 포지션 정보 좌우 반전
        Vector3 localPosition = gameObject.transform.localPosition;
        gameObject.transform.SetParent(gameObject.transform.position.x < 0 ? _rightAnchor.transform : _leftAnchor.transform);
        gameObject.transform.localPosition = new Vector3(-localPosition.x, localPosition.y, localPosition.z);
    }

    // 해당 프리팹 비활성화, 네비게이션 바 활성화, 좌우 반전 버튼 비활성화 
    public void Close()
    {
        gameObject.SetActive(false);
        SetActiveNavi(true);
        SetReverseButton(false);

        switch(_bindViewerType)
        {
            case AcE_VIEWER_TYPE.FURNITURE:
                AcSingleton<AcPlayerInfo>.Instance.p_furnitureManager.Commit(_bindLabNumber);
                break;

            case AcE_VIEWER_TYPE.AVATAR:
                SDCharacterManager.Instance.Commit(_bindLabNumber);
                break;
        }
                
    }

    public bool IsActiveViewerType(AcE_VIEWER_TYPE type)
    {
        return _bindViewerType == type;
    }
}
