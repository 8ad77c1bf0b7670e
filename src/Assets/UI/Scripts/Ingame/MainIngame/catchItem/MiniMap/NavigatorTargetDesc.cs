/*
 * Replaces the target description label's text on each SetDesc call.
 */
using UnityEngine;

public class NavigatorTargetDesc : MonoBehaviour
{
    public UILabel desc;

    void Awake()
    {
    }

    public void SetDesc(string desc)
    {
        this.desc.text = desc;
    }
}
