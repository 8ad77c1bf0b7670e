/*
 * Shows the entered character's skin in the lobby room, reloading the renderer only when the skin
 * code differs from the one last shown.
 */
using UnityEngine;
using BlackSurvival.Model;
using BlackSurvival;

public class LobbyRoomCharacter : MonoBehaviour
{
    public SkinRenderer characterRenderer;
    public UIPanel widget;

    private int currentSkinCode = 0;

    void Init(BlackSurvival.Model.Character character)
    {
        if (IsSameSkin(character.activeCharacterSkinType))
            return;

        SetCharacter();
        // Scales and offsets the renderer after each skin load.
        AcSingleton<AcUIManager>.Instance.PadSkinSize(characterRenderer.gameObject, size: 1.50f, posY: 75f);
    }

    /// <summary>
    /// Records the new code as a side effect, so a second call with the same code returns true.
    /// </summary>
    private bool IsSameSkin(int skincode)
    {
        if (currentSkinCode != skincode) {
            currentSkinCode = skincode;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Resetting to 0 makes the next Show(true) reload the skin, unless the skin code is itself 0.
    /// </summary>
    public void Clear()
    {
        currentSkinCode = 0;
    }

    void SetCharacter()
    {
        characterRenderer.SetSkin(currentSkinCode, AcSingleton<AcProductManager>.Instance.IsActiveLive2D(currentSkinCode), false, true);
    }

    public void Show(bool isShow)
    {
        if (isShow)
        {
            widget.gameObject.SetActive(true);
            Init(AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter);
        }
        else
        {
            widget.gameObject.SetActive(false);
        }
    }
}
