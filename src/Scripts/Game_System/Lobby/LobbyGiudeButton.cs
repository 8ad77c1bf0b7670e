/*
 * Sets up a reusable lobby button as either a guide button or a larger story button. Each sets the
 * widget to its size and the 2D collider to 1.5 times that size, then sets the label and the click
 * callback. DisableButton clears both and hides the object.
 */
using UnityEngine;

public class LobbyGiudeButton : MonoBehaviour
{
    private BoxCollider2D col;
    public UIWidget widget;
    public UILabel label;
    public ArchTweenButton button;

    /// <summary>
    /// For example, the guide size gives a 495×108 collider and the story size gives 615×153.
    /// </summary>
    readonly Vector2 guide_button_size = new Vector2(330f, 72f);
    readonly Vector2 story_button_size = new Vector2(410f, 102f);

    private void Awake()
    {
        col = GetComponent<BoxCollider2D>();
    }

    public void CreateGuideButton(string label, ArchButtonClickEvent callback, ButtonProperty property)
    {
        widget.SetDimensions((int)guide_button_size.x, (int)guide_button_size.y);
        col.size = guide_button_size * 1.5f;
        Create(label, callback, property);
    }

    public void CreateStoryButton(string label, ArchButtonClickEvent callback, ButtonProperty property)
    {
        col.size = story_button_size * 1.5f;
        widget.SetDimensions((int)story_button_size.x, (int)story_button_size.y);
        Create(label, callback, property);
    }

    private void Create(string label, ArchButtonClickEvent callback, ButtonProperty property)
    {
        this.label.text = label;
        if (callback != null)
        {
            // The lambda captures property so the handler receives it. A null callback leaves any
            // earlier callback in place.
            button.SetClickCallback(new EventDelegate(() => { callback(property); }));
        }
    }

    public void DisableButton()
    {
        reset();
        gameObject.SetActive(false);
    }

    private void reset()
    {
        label.text = string.Empty;
        button.SetClickCallback(null);
    }
}
