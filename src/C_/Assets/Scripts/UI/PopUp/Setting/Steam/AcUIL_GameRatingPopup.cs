/*
 * A rating popup: Awake binds the close button once to hide the object, and Open shows it again.
 */
using UnityEngine;

/// <summary>
/// 게임 등급 안내 팝업.
/// </summary>
public class AcUIL_GameRatingPopup : MonoBehaviour
{
    private void Awake()
    {
        AcUIButton.EventClick(gameObject, "Button_Close", () => gameObject.SetActive(false), AcE_SOUND_FX_TYPE.UI_BTN);
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }
}
