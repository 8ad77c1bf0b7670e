using UnityEngine;


using BlackSurvival;

using System.Collections.Generic;
using BlackSurvival.Model;

public class AcUIL_ResearchRoom : AcUIScene
{
    private GameObject                                      _researchRoomNaviBar;           // 책상 네비게이션 바
	
    private UILabel                                         _characterEnableLabel;          // 캐릭터 on/off 여부에 따른 string 변경 Label

    private AcUIButton                                      _live2dButton;                  // Live2d 확인할 수 있는 버튼

    private BoxCollider2D                                   _live2DButtonCollider;          // Live2d 확인할 수 있는 버튼 - 콜라이더

    private GameObject                                      _live2dPartsOnObject;           // Live2d 파츠 On 오브젝트 - 열림 Lock 표시에 사용

    private GameObject                                      _live2dPartsOffObject;          // Live2d 파츠 Off 오브젝트 - 닫힘 Lock 표시에 사용

    private AcUIL_ResearchRoomItemViewer                    _researchRoomItemViewer;        // 가구, 배경 창

    private AcUIL_Live2dViewer                              _live2dViewer;                  // Live2d 조작 UI

    private GameObject                                      _reverseButton;                 // 우좌 버튼 반전

    private GameObject                                      _leftAnchor;                    // 캐릭터 왼쪽 앵커 (캐릭터 중심에 따라 앵커 위치가 달라짐)

    private GameObject                                      _rightAnchor;                   // 캐릭터 오른쪽 앵커

    private LobbyRoomCharacter                              _roomCharacter;                 // 캐릭터 오브젝트

    private bool                                            _isShowCharacter;               // 캐릭터 표시 여부

    private List<BackgroundType>                            _cacheBackgroundTypeList        = new List<BackgroundType>();       // 캐시 배경타입 리스트 - 보유 여부로 리스트 정렬에 사용됨

    private List<FurnitureType>                             _cacheFurnitureTypeList         = new List<FurnitureType>();        // 캐시 가구 타입 리스트


    public GameObject                                       Live2D;                         // Hierarchy 에서 지정하는 GameObject 를 사용해야 하므로, AcUIL_Live2dViewer 내의 참조를 사용하는 데에 문제가 생김

    private Live2D_Effect                                   _live2dEffect;                  // Live2D_Effect 스크립트 - 파츠 잠금 해제 여부 등을 체크할 수 있음


    public override void _Awake()
    {
        _researchRoomNaviBar = AcGameObject.FindChild(gameObject, "NaviBar");
        AcGameObject.FindComponent(_researchRoomNaviBar, "desc", ref _characterEnableLabel);
        AcGameObject.FindComponent(_researchRoomNaviBar, "Live2D", ref _live2dButton);
        _live2DButtonCollider = _live2dButton.GetComponent<BoxCollider2D>();
        _live2dPartsOnObject = AcGameObject.FindChild(_researchRoomNaviBar, "Parts_On");
        _live2dPartsOffObject = AcGameObject.FindChild(_researchRoomNaviBar, "Parts_Off");

        AcGameObject.FindComponent(gameObject, "ResearchRoomItemViewer", ref _researchRoomItemViewer);
        AcGameObject.FindComponent(gameObject, "Live2DViewer", ref _live2dViewer);
        _reverseButton = AcGameObject.FindChild(gameObject, "Btn_Reverse");
        _leftAnchor = AcGameObject.FindChild(gameObject, "Anchor_L");
        _rightAnchor = AcGameObject.FindChild(gameObject, "Anchor_R");
        AcGameObject.FindComponent(gameObject, "RoomCharacter", ref _roomCharacter);
    }

    public override void _Start()
	{
		AcUIButton.EventClick(_researchRoomNaviBar, "Furniture", () => OnClickBackgroundFurnitureButton(AcE_VIEWER_TYPE.FURNITURE), AcE_SOUND_FX_TYPE.UI_BTN);
		AcUIButton.EventClick(_researchRoomNaviBar, "Background", () => OnClickBackgroundFurnitureButton(AcE_VIEWER_TYPE.BACKGROUND), AcE_SOUND_FX_TYPE.UI_BTN);
		AcUIButton.EventClick(_researchRoomNaviBar, "Screenshot", OnClickScreenShot, AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(_researchRoomNaviBar, "Character", OnClickShowCharacter, AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(_researchRoomNaviBar, "Live2D", OpenLive2DViewer, AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(_researchRoomNaviBar, "Live2D_Parts", OnClickLive2dParts, AcE_SOUND_FX_TYPE.UI_BTN);
		AcUIButton.EventClick(_researchRoomNaviBar, "BTN_Back", OnClickClose, AcE_SOUND_FX_TYPE.UI_BTN);

        _reverseButton.GetComponent<AcUIButton>().EventClick(OnClickReverseButton, AcE_SOUND_FX_TYPE.UI_BTN);
		
        AcUIButton.EventClick(gameObject, "Btn_BackgroundTouch", OnClickBackgroundTouchButton, AcE_SOUND_FX_TYPE.UI_BTN);

        _researchRoomItemViewer.Init(_leftAnchor, _rightAnchor);
        _live2dViewer.Init(_roomCharacter.characterRenderer, _leftAnchor, _rightAnchor);
    }

    public override void _ChangeScene(AcE_UI_PART partType)
    {
        AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.UIActive(false);     // 상단 네비게이션 바 비활성화
        SetData();     // 현재 장착중인 가구, 배경 변경 사항만 업데이트
        ShowCharacter(_isShowCharacter);       // 현재 캐릭터 노출 여부에 따른 활성화
    }

    public override void _CloseScene()
    {
        _isShowCharacter = false;
        ClearCharacter();
        AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.UIActive(true);        // 상단 네비게이션 바 활성화
    }

    // 뒤로가기
    public override bool _OnBack()
    {
        // ResearchRoomItemViewer 이 열린상태라면 닫기 먼저 실행
        if (_researchRoomItemViewer.isActiveAndEnabled)
        {
            _researchRoomItemViewer.Close();
            return true;
        }

        // Live2dViewer 가 열린상태라면 닫기 먼저 실행
        if (_live2dViewer.isActiveAndEnabled)
        {
            _live2dViewer.Close();
            return true;
        }

        // 책상 네비게이션이 비활성화 상태라면 (가구, 배경 선택중) 네비게이션 활성화 후 종료
        if (!_researchRoomNaviBar.activeSelf)
        {
            SetActiveNavi(true);
            return true;
        }

        return false;
    }

	// 현재 장착중인 가구, 배경 변경 사항만 업데이트
	private void SetData()
    {
        // 가구 정보 리스트 및 배경 정보 리스트 초기화
        _cacheBackgroundTypeList.Clear();
        _cacheBackgroundTypeList.AddRange(GameDB.product.background);

        // 배경 영역 정렬 - 해금 여부에 따라 정렬, 가구 배치 여부에 따라 정렬
        _cacheBackgroundTypeList.Sort((x, y) => 
        {
            bool xEquipped = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetInvenGoods(GoodsType.BACKGROUND, x.p_type) != null;
            bool yEquipped = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetInvenGoods(GoodsType.BACKGROUND, y.p_type) != null;

            int equippedComparison = yEquipped.CompareTo(xEquipped);
            equippedComparison = (equippedComparison == 0) ? y.p_hasFurniture.CompareTo(x.p_hasFurniture) : equippedComparison;

            return equippedComparison;
        });

        _cacheFurnitureTypeList?.Clear();
        AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetInvenGoodsList(GoodsType.FURNITURE)?.ForEach(x => _cacheFurnitureTypeList?.Add(GameDB.product.FindFurniture(x.subType)));

        _researchRoomItemViewer.InitList(_cacheBackgroundTypeList, _cacheFurnitureTypeList, null, labNum: AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetThemeLab().labNum);
    }

    // 로비 방 캐릭터 삭제
    private void ClearCharacter()
    {
        _roomCharacter.Show(false);
        _roomCharacter.Clear();
    }

    // 네비 바 활성화 여부 변경
    public void SetActiveNavi(bool isActive)
    {
        _researchRoomNaviBar.SetActive(isActive);
    }

    // 반전 버튼 활성화 여부 변경
    public void SetReverseButton(bool isActive)
    {
        _reverseButton.SetActive(isActive);
    }

    // 캐릭터 표시 설정
    private void ShowCharacter(bool isShow)
    {
        // 텍스트 및 bool 값 변경
        if (isShow)
        {
            _characterEnableLabel.text = "on";
            _isShowCharacter = true;
        }
        else
        {
            _characterEnableLabel.text = "off";
            _isShowCharacter = false;
        }

        // 캐릭터 표시 설정
        _roomCharacter.Show(_isShowCharacter);

        _live2dPartsOnObject.SetActive(false);
        _live2dPartsOffObject.SetActive(false);

        // 캐릭터 미 노출 또는 해당 캐릭터에 Live2d 모델이 존재하지 않는 경우, 옵션 사용 여부 비활성화
        if (!_isShowCharacter || !(AcSingleton<AcProductManager>.Instance.IsActiveLive2D(AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.activeCharacterSkinType) && AcSingleton<AcUserConfig>.Instance.GetLive2DOption()))
        {
            _live2dButton.GrayScale(true);
            _live2DButtonCollider.enabled = false;
        }
        // 캐릭터 노출 && 해당 캐릭터에 Live2d 모델 존재 && 옵션 사용 가능 시, 사용 활성화
        // 캐릭터 노출 && 해당 캐릭터에 Live2d 모델 존재 && 옵션 사용 가능 시, Live2d 모델 파츠 잠금 해제 여부 확인
        // 파츠 존재 체크 (파츠가 한개라도 있다면 true)
        // 파츠가 있는 경우에만 파츠 여는 UI 작동 활성화
        // 파츠 보이기 여부 체크 (PlayerPrefs 에서 가져오기)
        // 파츠 보이기 여부 체크 (기본값 true)
        else
        {
            _live2dButton.GrayScale(false);
            _live2DButtonCollider.enabled = true;
            _live2dEffect = Live2D.GetComponentInChildren<Live2D_Effect>(false);
            if (!(_live2dEffect.parts_check))
            {
                return;
            }
            if (PlayerPrefs.HasKey(_live2dEffect.cha_num))
            {
                _live2dPartsOnObject.SetActive(true);
                if (PlayerPrefs.GetString(_live2dEffect.cha_num) == "Off")
                {
                    _live2dPartsOffObject.SetActive(true);
                }
            }
            else if (!(PlayerPrefs.HasKey(_live2dEffect.cha_num)))
            {
                _live2dPartsOnObject.SetActive(true);
            }
        }
    }

    // 가구, 배경 갱신 : AcUIL_ResearchRoomItemViewer 에서 필요
    public void RefreshViewer(AcE_VIEWER_TYPE type)
    {
        SetData();
        _researchRoomItemViewer.SetData(type, false);
    }
    
    private void OnClickBackgroundFurnitureButton(AcE_VIEWER_TYPE type)
    {
        // 가구 선택시도 불가능한 케이스 검사
        if(AcE_VIEWER_TYPE.FURNITURE == type)
        {
            // 현재 가구 배치 불가능한 배경인 경우 알림
            BackgroundType currentBackground = AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyBackground.GetRoomBackgroundType();
            if (currentBackground == null || false == currentBackground.p_hasFurniture)
            {
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("가구를 배치할 수 없는 배경입니다."), LocalizationDB.Dynamic("경고"), AcE_MESSAGE_BOX_TYPE.OK);
                return;
            }

            // 배치할 가구가 0개인 경우
            if (0 >= _cacheFurnitureTypeList.Count)
            {
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("배치할 가구가 없습니다"), LocalizationDB.Dynamic("경고"), AcE_MESSAGE_BOX_TYPE.OK);
                return;
            }
        }


        _researchRoomItemViewer.SetData(type);
	}

    // 스크린샷
    private void OnClickScreenShot()
    {
        SetActiveNavi(false);
    }

	// 리서치룸 닫기
	private void OnClickClose()
    {
		AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Lobby, AcE_UI_PART.None);
	}

	// 좌우 버튼 반전
	private void OnClickReverseButton()
    {
        // 켜져있는 가구, 배경, Live2d 뷰어가 있는 경우 좌우 반전
        if (_researchRoomItemViewer.isActiveAndEnabled)
        {
            _researchRoomItemViewer.SwapPosition();
        }

        // 켜져있는 가구, 배경, Live2d 뷰어가 있는 경우 좌우 반전
        if (_live2dViewer.isActiveAndEnabled)
        {
            _live2dViewer.SwapPosition();
        }

        // 좌우 버튼 포지션 좌우반전
        Vector3 localPosition = _reverseButton.transform.localPosition;
		_reverseButton.transform.SetParent(_reverseButton.transform.localPosition.x > 0 ? _rightAnchor.transform : _leftAnchor.transform);
		_reverseButton.transform.localPosition = new Vector3(-localPosition.x, localPosition.y, localPosition.z);        
	}

	// 배경 터치시 이벤트
	private void OnClickBackgroundTouchButton()
    {
        _OnBack();
	}
		
    // 캐릭터 노출 여부 버튼 클릭
    private void OnClickShowCharacter()
    {
        ShowCharacter(!_isShowCharacter);
    }

    // Live2d 파츠 잠금 버튼 클릭
    private void OnClickLive2dParts()
    {
        // 파츠 잠금해제 되어 있지 않은 경우 작동 X
        if (!_live2dPartsOffObject.activeSelf && !_live2dPartsOnObject.activeSelf)
        {
            return;
        }

        // 파츠가 보이고 있는 상태라면 off 로 변경
        if (_live2dEffect.parts_switch)
        {
            _live2dPartsOffObject.SetActive(true);
            _live2dEffect.Parts_Switch();
        }
        // 파츠가 숨겨져 있는 상태라면 on 으로 변경
        else if (!(_live2dEffect.parts_switch))
        {
            _live2dPartsOffObject.SetActive(false);
            _live2dEffect.Parts_Switch();
        }
        return;
    }

    // Live2d 액션 확인 창 열기
    private void OpenLive2DViewer()
    {
        SetActiveNavi(false);
        _live2dViewer.Open();
    }
}
