using UnityEngine;

/// <summary>
/// 방송 안내(방송이란?) 화면.
/// </summary>
public class BroadcastIs : MonoBehaviour
{
    public void Init()
    {
        AcUIButton.EventClick(gameObject, "Button_Close", () => gameObject.SetActive(false), AcE_SOUND_FX_TYPE.UI_BTN);
    }
}
