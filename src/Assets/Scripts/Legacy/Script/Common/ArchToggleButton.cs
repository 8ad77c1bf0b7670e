/*
 * Tab button that plays every UITweener on its own GameObject forward when selected and in reverse
 * when deselected. The tweeners are gathered once in Awake, before the base Awake runs.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class ArchToggleButton : ArchTabButton
{
    UITweener[] tweeners;

    protected override void Awake()
    {
        Init();
        base.Awake();
    }

    void Init()
    {
        tweeners = GetComponents<UITweener>();
    }

    protected override void SelectEvent()
    {
        // With no tweeners, both events do nothing.
        if (tweeners != null && tweeners.Length > 0)
        {
            for (int i = 0; i < tweeners.Length; i++)
            {
                tweeners[i].PlayForward();
            }
        }
    }

    protected override void DeselectEvent()
    {
        if (tweeners != null && tweeners.Length > 0)
        {
            for (int i = 0; i < tweeners.Length; i++)
            {
                tweeners[i].PlayReverse();
            }
        }
    }
}
