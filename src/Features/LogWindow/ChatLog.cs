/*
 * One pooled chat row that shows either a plain text line or a name with an emoji sprite, and can
 * flash a highlight. Awake finds children by name ("Label", "Macro" and the "Sprite" under
 * "Macro"), so they must exist before any setter runs.
 */
using UnityEngine;
using DG.Tweening;
using BlackSurvival.Model;

public class ChatLog : MonoBehaviour
{
    private UIPanel uiPanel;
    private UILabel message;
    private UILabel macro;
    private UISprite icon;
    private UISprite emoji;
    private TweenAlpha alpha;
    private float initialY;

    void Awake()
    {
        uiPanel = gameObject.GetComponentInParent<UIPanel>();
        icon = gameObject.GetComponent<UISprite>();
        message = AcGameObject.FindComponent<UILabel>(transform, "Label");
        macro = AcGameObject.FindComponent<UILabel>(transform, "Macro");
        emoji = AcGameObject.FindComponent<UISprite>(macro.gameObject.transform, "Sprite");
        alpha = transform.GetComponent<TweenAlpha>();
    }

    public void SetLog(string message)
    {
        macro.gameObject.SetActive(false);

        this.message.gameObject.SetActive(true);
        this.message.text = message;
    }

    public void SetEmojiLog(string name, string spriteName)
    {
        macro.gameObject.SetActive(true);
        message.gameObject.SetActive(false);

        emoji.spriteName = spriteName;
        macro.text = name;
    }

    public void OffEffect()
    {
        if (alpha.enabled)
        {
            alpha.enabled = false;
            // Stopping the tween leaves the icon at a fixed half alpha rather than the frame the
            // tween was on.
            icon.alpha = 0.5f;
        }
    }

    public void OnEffect()
    {
        if(!alpha.enabled)
        {
            alpha.enabled = true;
            // Restarts from the first frame so each highlight plays in full.
            alpha.ResetToBeginning();
            alpha.PlayForward();
        }
    }

    public void SetIconAlpha(float amount)
    {
        icon.alpha = amount;
    }

    public bool IsShowing()
    {
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);
        Vector2 v = new Vector2(0f, transform.position.y - (b.extents.y * 0.1f));
        Vector2 w = transform.TransformPoint(v);
        float min = transform.position.y;
        float max = w.y;

        // The row counts as visible when the panel's first world corner is below the row's y and
        // its second corner is above the point derived from a tenth of the row's half-height.
        return uiPanel.worldCorners[0].y < min && uiPanel.worldCorners[1].y > max;
    }
}
