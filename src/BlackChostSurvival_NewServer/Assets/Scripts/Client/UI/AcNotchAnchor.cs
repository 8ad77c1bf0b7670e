/*
 * Pushes every child UIAnchor inward by the display notch value times 100 pixels. Left-side
 * anchors move right and right-side anchors move left. While enabled, the component listens to
 * AcUIManager's notch callback, and on enable it applies the current value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AcNotchAnchor : MonoBehaviour
{
    private const float DISPLAY_NOTCH_MAX = 100.0f;

    List<UIAnchor> _uiAnchorList = new List<UIAnchor>();

    private float _notchValue = 0.0f;

    void Awake()
    {
        AcGameObject.FindComponentsInchild<UIAnchor>(this.gameObject, ref _uiAnchorList);
    }

    public void UpdateAnchor()
    {
        SetDisplayNotch(AcSingleton<AcUIManager>.Instance.displayNotchValue);
    }

    public void SetDisplayNotch(float value)
    {
        // An unchanged value is ignored. Because _notchValue starts at 0, a first value of 0 moves
        // nothing.
        if (_notchValue == value)
            return;

        _notchValue = value;

        // For example, a notch value of 0.5 gives a 50 px offset.
        float addPos = DISPLAY_NOTCH_MAX * value;
        _uiAnchorList.ForEach(item => { StartCoroutine(SetDisplayNotch(item, addPos)); });
    }

    private void OnEnable()
    {
        AcSingleton<AcUIManager>.Instance.p_updateNotchCallBack += SetDisplayNotch;
        UpdateAnchor();
    }

    private void OnDisable()
    {
        AcSingleton<AcUIManager>.Instance.p_updateNotchCallBack -= SetDisplayNotch;
    }

    /// <summary>
    /// Top, bottom and center anchors keep their offset. The anchor is enabled one frame after its
    /// offset changes.
    /// </summary>
    private IEnumerator SetDisplayNotch(UIAnchor anchor, float addPos)
    {
        switch (anchor.side)
        {
            case UIAnchor.Side.TopLeft:
            case UIAnchor.Side.BottomLeft:
            case UIAnchor.Side.Left:
                anchor.pixelOffset.x = addPos;
                break;
            case UIAnchor.Side.TopRight:
            case UIAnchor.Side.BottomRight:
            case UIAnchor.Side.Right:
                anchor.pixelOffset.x = -addPos;
                break;
        }
        yield return null;
        anchor.enabled = true;
    }
}
