using System;
using UnityEngine;

public abstract class BigPopUpView : MonoBehaviour
{
    public BigPopupCategory category;
    public bool isOpend = false;
    public bool IsDoingAction { get; protected set; }
    

    public void Open()
    {
        IsDoingAction = false;
        if (Lobby_Panel<BigPopupControl>.inst.IsOpened() == false)
        {
            Lobby_Panel<BigPopupControl>.inst.open(category);
            return;
        }

        gameObject.SetActive(true);

        isOpend = true;

        RequestData((isSucess) =>
        {
            if (isSucess)
            {
                OnOpen();
            }
            else
            {
                gameObject.SetActive(false);
                AcLogger.LogError("[BigPopUpView.Open] response is error");
            }
        });
    }

    /// <summary>
    /// BigPopupView가 Open될 때, 필요한 Data를 Request
    /// </summary>
    /// <param name="responsedCallback">Callback의 파라미터는 Response의 성공여부(true가 성공)</param>
    public abstract void RequestData(Action<bool> responsedCallback);

    /// <summary> 각 BigPopupView의 Open 시, 실행할 함수 (각 하위 클래스에서 재 정의) </summary>
    protected virtual void OnOpen() { }
    /// <summary> 각 BigPopupView의 Close 시, 실행할 함수 (각 하위 클래스에서 재 정의) </summary>
    protected virtual void OnClose() { }

    protected void OnDisable()
    {
        isOpend = false;
        if (gameObject.activeSelf == true)
            gameObject.SetActive(false);
        OnClose();
    }
}
