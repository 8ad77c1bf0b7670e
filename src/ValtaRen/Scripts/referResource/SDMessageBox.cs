/*
 * Speech bubble placed over a talking SD character, with a left and a right variant of which only
 * one label is shown at a time.
 */
using UnityEngine;

public class SDMessageBox :MonoBehaviour
{
    public UITexture left;
    public UITexture right;
    public UILabel left_label;
    public UILabel right_label;
    public Animator left_anim;
    public Animator right_anim;
    const int default_sprite_depth = 500;
    const int default_label_depth = 501;

    /// <summary>
    /// Restores the default depths and label scale and hides both labels, undoing what ShowMessage
    /// changed.
    /// </summary>
    public void Clear()
    {
        left_label.text = string.Empty;
        right_label.text = string.Empty;

        left.depth = default_sprite_depth;
        right.depth = default_sprite_depth;
        left_label.depth = default_label_depth;
        right_label.depth = default_label_depth;

        left_label.transform.localScale = Vector3.one;
        right_label.transform.localScale = Vector3.one;
        left_label.gameObject.SetActive(false);
        right_label.gameObject.SetActive(false);
    }

    /// <summary>
    /// Depth follows the speaker's z position: z 3.5 gives 35, so the bubble sprites draw at 465
    /// and the labels at 466. This keeps text one layer above its bubble and puts nearer characters
    /// on top. Identity rotation shows the left label and any other rotation the right one. The
    /// bubble sits 303 local units above the speaker.
    /// </summary>
    public void ShowMessage(string message, Transform transform, bool isTalk)
    {
        int depth = (int)(transform.localPosition.z * 10);

        left.depth = default_sprite_depth - depth;
        right.depth = default_sprite_depth - depth;
        left_label.depth = default_label_depth - depth;
        right_label.depth = default_label_depth - depth;

        this.transform.position = transform.position;
        this.transform.localPosition += Vector3.up * 303f;
        left_label.gameObject.SetActive(transform.localRotation == Quaternion.identity);
        right_label.gameObject.SetActive(transform.localRotation != Quaternion.identity);

        left_label.text = message;
        right_label.text = message;
        // Only talk messages play the bubble animation, on whichever label is active.
        if (isTalk)
        {
            if (left_label.gameObject.activeSelf)
                left_anim.Play("TalkBox");
            if (right_label.gameObject.activeSelf)
                right_anim.Play("TalkBox_Later");
        }
    }
}
