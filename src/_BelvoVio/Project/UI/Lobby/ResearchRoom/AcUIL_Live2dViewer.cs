/*
 * A panel of buttons that make the skin renderer given to Init play named motions, plus a close
 * button, docked under a left or right anchor. Init must run first: it stores the renderer and
 * anchors, binds each child button listed in buttonInfoDic to OnClickButton with its effect, sets
 * its label, and binds Btn_Close to Close. Open and Close flip the research room's navigation and
 * reverse button, and a static click-block flag on SkinRenderer, in opposite directions before
 * showing or hiding the panel. SwapPosition moves the panel to the opposite anchor.
 */
using System.Collections.Generic;

using UnityEngine;



using BlackSurvival;

public class AcUIL_Live2dViewer : MonoBehaviour
{
    /// <summary>
    /// NONE has no entry in buttonInfoDic and no case in OnClickButton, so it plays nothing.
    /// </summary>
    enum AcE_LIVE2D_EFFECT
    {
        NONE,

        IDLE,

        TOUCH,

        SURPRISE,

        SUCCESS,

        FAILED,

        ATTACK,

        DAMAGED,

        REST,

        VICTORY
    }

    private SkinRenderer        _skinRenderer;

    private GameObject          _leftAnchor;

    private GameObject          _rightAnchor;

	/// <summary>
	/// Keys are child object names searched under this object; each value pairs the effect to send
	/// with the label text written onto that button.
	/// </summary>
	private readonly Dictionary<string, (AcE_LIVE2D_EFFECT, string)> buttonInfoDic = new Dictionary<string, (AcE_LIVE2D_EFFECT, string)>
	{
        { $"Button_Idle", (AcE_LIVE2D_EFFECT.IDLE, "Idle") },
        { $"Button_Touch", (AcE_LIVE2D_EFFECT.TOUCH, "터치") },
        { $"Button_Surprise", (AcE_LIVE2D_EFFECT.SURPRISE, "놀람") },
        { $"Button_Success", (AcE_LIVE2D_EFFECT.SUCCESS, "성공") },
        { $"Button_Failed", (AcE_LIVE2D_EFFECT.FAILED, "실패") },
        { $"Button_Attack", (AcE_LIVE2D_EFFECT.ATTACK, "공격") },
        { $"Button_Damaged", (AcE_LIVE2D_EFFECT.DAMAGED, "피격") },
        { $"Button_Rest", (AcE_LIVE2D_EFFECT.REST, "휴식") },
        { $"Button_Victory", (AcE_LIVE2D_EFFECT.VICTORY, "승리") },
	};

    public void Init(SkinRenderer skinRenderer, GameObject leftAnchor, GameObject rightAnchor)
    {
        _skinRenderer = skinRenderer;
        _leftAnchor = leftAnchor;
        _rightAnchor = rightAnchor;

        foreach (var pair in buttonInfoDic)
        {
            AcE_LIVE2D_EFFECT type = pair.Value.Item1;
            string text = pair.Value.Item2;

            // The lambda captures this iteration's type, so each button plays its own effect.
            GameObject buttonObject = AcUIButton.EventClick(
                go: gameObject, 
                objectName: pair.Key, 
                onClick: () => OnClickButton(type), 
                soundType: AcE_SOUND_FX_TYPE.UI_BTN);

            AcSingleton<AcUIManager>.Instance.SetUILabel(buttonObject, text);
        }

        AcUIButton.EventClick(
            go: gameObject,
            objectName: "Btn_Close",
            onClick: Close,
            soundType: AcE_SOUND_FX_TYPE.UI_BTN);
    }

    public void Open()
    {
        AcSingleton<AcUIManager>.Instance.p_researchRoom.SetActiveNavi(false);
        AcSingleton<AcUIManager>.Instance.p_researchRoom.SetReverseButton(true);

        // Static flag, so it holds for every SkinRenderer while the panel is open; Close clears it
        // again.
        SkinRenderer.clickCallbackBlock = true;
        gameObject.SetActive(true);
    }

    public void Close()
    {
        AcSingleton<AcUIManager>.Instance.p_researchRoom.SetActiveNavi(true);
        AcSingleton<AcUIManager>.Instance.p_researchRoom.SetReverseButton(false);

        SkinRenderer.clickCallbackBlock = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Motion names differ from the enum names in case and prefix, for example TOUCH plays "touch"
    /// and SURPRISE plays "E_surprise".
    /// </summary>
    private void OnClickButton(AcE_LIVE2D_EFFECT effectType)
    {
        // Null when Init has not run or was given null; the click is logged and ignored.
        if (_skinRenderer == null)
        {
            AcLogger.LogError($"[{nameof(AcUIL_Live2dViewer)}.{nameof(OnClickButton)}] {nameof(_skinRenderer)} is Null");
            return;
        }


        switch (effectType)
        {
            case AcE_LIVE2D_EFFECT.IDLE:_skinRenderer.PlayMotion("Idle"); break;
            case AcE_LIVE2D_EFFECT.TOUCH: _skinRenderer.PlayMotion("touch"); break;
            case AcE_LIVE2D_EFFECT.SURPRISE: _skinRenderer.PlayMotion("E_surprise"); break;
            case AcE_LIVE2D_EFFECT.SUCCESS: _skinRenderer.PlayMotion("E_success"); break;
            case AcE_LIVE2D_EFFECT.FAILED: _skinRenderer.PlayMotion("E_failed"); break;
            case AcE_LIVE2D_EFFECT.ATTACK: _skinRenderer.PlayMotion("attack"); break;
            case AcE_LIVE2D_EFFECT.DAMAGED: _skinRenderer.PlayMotion("damage"); break;
            case AcE_LIVE2D_EFFECT.REST: _skinRenderer.PlayMotion("E_rest"); break;
            case AcE_LIVE2D_EFFECT.VICTORY: _skinRenderer.PlayMotion("victory"); break;
        }
    }

    public void SwapPosition()
    {
        // Local position is read before reparenting, so it is the offset under the old anchor.
        Vector3 localPosition = gameObject.transform.localPosition;
        // Uses the world x sign: x below zero moves the panel to the right anchor, zero or above
        // to the left one.
        gameObject.transform.SetParent(gameObject.transform.position.x < 0 ? _rightAnchor.transform : _leftAnchor.transform);
        // Mirrors the old offset under the new anchor, for example local (120, 30, 0) becomes
        // (-120, 30, 0).
        gameObject.transform.localPosition = new Vector3(-localPosition.x, localPosition.y, localPosition.z);
    }
}
