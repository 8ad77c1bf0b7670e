/*
 * Sets up a back-and-forth tween for a skin name label wider than its slot. from and to are placed
 * at plus and minus the overflow, and the tween lasts 0.1 seconds per unit of overflow.
 */
using UnityEngine;

public class Lobby_SkinName_Anim : MonoBehaviour {
    public UILabel skinName_Label;
    public Transform from;
    public Transform to;

    const float skinName_width_half = 78f;
    const float place_width_half = 48f;

    const int MIN_GAP_SIZE = 3;

    /// <summary>
    /// For example, a 200-wide label gives 100 − 78 = 22, so positions ±22 and a 2.2 s tween. An
    /// overflow under 3 becomes 0 and the label stays still. Init_Observer does the same with a 48
    /// half-width.
    /// </summary>
    public void Init() {
        float gap = skinName_Label.width * 0.5f - skinName_width_half;
        
        if (gap < MIN_GAP_SIZE) gap = 0f;

        from.transform.localPosition = new Vector3(gap, 0, 0);
        to.transform.localPosition = new Vector3(-gap, 0, 0);

        transform.GetComponent<TweenTransform>().duration = gap * 0.1f;
    }

    public void Init_Observer() {
        float gap = skinName_Label.width * 0.5f - place_width_half;

        if (gap < MIN_GAP_SIZE) gap = 0f;

        from.transform.localPosition = new Vector3(gap, 0, 0);
        to.transform.localPosition = new Vector3(-gap, 0, 0);

        transform.GetComponent<TweenTransform>().duration = gap * 0.1f;
    }
}
