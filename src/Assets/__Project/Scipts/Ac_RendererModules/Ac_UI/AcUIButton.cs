using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// UI 버튼 레이아웃 및 클릭이벤트를 제어하는 컴포넌트
/// </summary>
public class AcUIButton : MonoBehaviour
{
    System.DateTime _time;

    [ SerializeField ] private float _delayTime = 0.5f;

    [ SerializeField ] private bool _OnClickTweenScale = true;

    public bool p_onClickTweenScale
    {
        get { return _OnClickTweenScale; }
    }

    [ SerializeField ] private bool _OnClickTweenColor = false;

    public bool p_onClickTweenColor
    {
        get { return _OnClickTweenColor; }
    }

    private AcE_SOUND_FX_TYPE _sound = AcE_SOUND_FX_TYPE.UI_BTN;


    private void SetButtonUI( Callback onClick, Action< bool > onPress, AcE_SOUND_FX_TYPE sound )
    {
        _sound = sound;
        _onClick = onClick;
        _onPress = onPress;

        if ( _OnClickTweenScale )
        {
            var tween = gameObject.GetComponent<UIButtonScale>();
            if ( tween == null )
            {
                tween = gameObject.AddComponent<UIButtonScale>();
            }

            tween.hover = Vector3.one;
        }


        if ( _OnClickTweenColor )
        {
            // 이벤트 화면 테두리 회색 처리 안되도록 제외
            var colorTween = gameObject.GetComponent<UIButtonColor>();
            if ( colorTween == null )
            {
                colorTween = gameObject.AddComponent<UIButtonColor>();
            }
            
            
            colorTween.hover       = Color.white;
            colorTween.tweenTarget =  null;
        }
    }

    
    public void OnClick()
    {
        if ( _onClick == null )
            return;

        if ( ( DateTime.Now - _time ).TotalSeconds < _delayTime )
            return;

        _time = DateTime.Now;

        if ( _sound != AcE_SOUND_FX_TYPE.NONE )
        {
            AcSingleton< AcSoundManager >.Instance.PlayFx( _sound );
        }

        if ( _onClick != null )
            _onClick();
    }


    Callback       _onClick;
    bool      _isPress = false;
    Coroutine _pressCoroutine;
    Action< bool > _onPress;

    void OnPress( bool bPress )
    {
        if ( _onClick != null )
            return;

        _isPress = bPress;

        if ( _isPress )
        {
            if ( _pressCoroutine != null )
                StopCoroutine( _pressCoroutine );
            _pressCoroutine = StartCoroutine( Press() );
            if ( _sound != AcE_SOUND_FX_TYPE.NONE )
            {
                AcSingleton< AcSoundManager >.Instance.PlayFx( _sound );
            }
        }
    }


    IEnumerator Press()
    {
        float speed       = _delayTime;
        float PRESS_ACCEL = speed * 0.05f;

        while ( _isPress )
        {
            if ( _onPress != null )
                _onPress( true );

            yield return new WaitForSeconds( speed );

            speed = Mathf.Clamp( speed - PRESS_ACCEL, 0.05f, _delayTime );
        }

        if ( _onPress != null )
            _onPress( false );
    }


    #region add button UI
    /// <summary>
    /// 해당 GameObject에 버튼 이벤트를 추가해준다.
    /// </summary>
    /// <param name="onClick">버튼 클릭시 실행할 콜백함수</param>
    /// <returns>버튼으로 만든 Game Object 반환</returns>
    public GameObject EventClick(Callback onClick, AcE_SOUND_FX_TYPE soundType = AcE_SOUND_FX_TYPE.UI_BTN )
    {
        SetButtonUI( onClick, null, soundType );
        return this.gameObject;
    }

    /// <summary>
    /// 해당 GameObject에 버튼 이벤트를 추가해준다.
    /// </summary>
    /// <param name="go">버튼으로 만들고자하는  GameObject</param>
    /// <param name="objectName">버튼으로 만들고자하는  GameObject 안에 다른 게임 오브젝트에 추가할 경우 그 오브젝트의 이름</param>
    /// <param name="onClick">버튼 클릭시 실행할 콜백함수</param>
    /// <returns>버튼으로 만든 Game Object 반환</returns>
    public static GameObject EventClick( GameObject go, string objectName, Callback onClick,
        AcE_SOUND_FX_TYPE soundType = AcE_SOUND_FX_TYPE.UI_BTN )
    {
        AcUIButton ui = AddComponent( go, objectName );
        ui.SetButtonUI( onClick, null, soundType );

        return ui.gameObject;
    }

    /// <summary>
    /// 해당 GameObject에 버튼 이벤트를 추가해준다.
    /// </summary>
    /// <param name="go">버튼으로 만들고자하는  GameObject</param>
    /// <param name="onClick">버튼 클릭시 실행할 콜백함수</param>
    /// <returns>버튼으로 만든 Game Object 반환</returns>
    public static GameObject EventClick( GameObject go, Callback onClick,
        AcE_SOUND_FX_TYPE soundType = AcE_SOUND_FX_TYPE.UI_BTN)
    {
        AcUIButton ui = AddComponent( go, "" );
        ui.SetButtonUI( onClick, null, soundType );

        return ui.gameObject;
    }

    /// <summary>
    /// 해당 GameObject에 버튼 이벤트를 추가해준다.
    /// </summary>
    /// <param name="go">버튼으로 만들고자하는  GameObject</param>
    /// <param name="objectName">버튼으로 만들고자하는  GameObject 안에 다른 게임 오브젝트에 추가할 경우 그 오브젝트의 이름</param>
    /// <param name="onPress">버튼 오랫동안 누르고 있을 때 실행할 콜백함수</param>
    /// <returns>버튼으로 만든 Game Object 반환</returns>
    public static GameObject EventPress(
        GameObject go,
        string objectName,
        Action< bool > onPress,
        AcE_SOUND_FX_TYPE soundType = AcE_SOUND_FX_TYPE.UI_BTN )
    {
        AcUIButton ui = AddComponent( go, objectName );
        ui.SetButtonUI( null, onPress, soundType );

        return ui.gameObject;
    }


    private static AcUIButton AddComponent( GameObject go, string strObjectName = "" )
    {
        GameObject obj = strObjectName.Length > 0 ? AcGameObject.FindChild( go, strObjectName ) : go;
        if ( obj == null )
        {
            AcLogger.LogError( "Not found child in " + go.name + " : " + strObjectName );
            return null;
        }

        AcUIButton ui = obj.GetComponent< AcUIButton >();
        if ( ui == null )
        {
            ui = obj.AddComponent< AcUIButton >();
        }

        return ui;
    }

    #endregion

    /// <summary>
    /// button 활성 비 활성화
    /// </summary>
    /// <param name="isEnable"></param>
    public void Enable( bool isEnable )
    {
        AcUIButton_Util buttonUtil = GetComponent< AcUIButton_Util >();
        if ( buttonUtil == null )
        {
            buttonUtil = gameObject.AddComponent< AcUIButton_Util >();
            buttonUtil.Init();
        }

        buttonUtil.Enable( isEnable );
    }


    /// <summary>
    /// 버튼 컬러 잿빛으로
    /// </summary>
    /// <param name="isGrayScale"></param>
    public void GrayScale( bool isGrayScale )
    {
        AcUIButton_Util buttonUtil = GetComponent< AcUIButton_Util >();
        if ( buttonUtil == null )
        {
            buttonUtil = gameObject.AddComponent< AcUIButton_Util >();
            buttonUtil.Init();
        }

        buttonUtil.GrayScale( isGrayScale );
    }
    
    public bool IsGrayScale()
    {
        AcUIButton_Util buttonUtil = GetComponent< AcUIButton_Util >();
        if ( buttonUtil == null )
        {
            buttonUtil = gameObject.AddComponent< AcUIButton_Util >();
            buttonUtil.Init();
        }

        return buttonUtil.IsGrayScale();
    }
}
