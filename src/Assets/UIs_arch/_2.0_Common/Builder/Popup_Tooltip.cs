/*
 * Sets the tooltip text on the UILabel of contents, fetched lazily on first use, and toggles
 * contents' visibility on click. contents must be assigned.
 */
using UnityEngine;
using BlackSurvival.Model;

public class Popup_Tooltip : MonoBehaviour
{
    public GameObject contents;

    private UILabel contentsLabel;

    public void SetContents(string contents)
    {
        if (contentsLabel == null)
        {
            contentsLabel = this.contents.GetComponent<UILabel>();
        }

        contentsLabel.text = contents;
    }

    public void OnClickTooltip()
    {
        contents.SetActive(!contents.activeSelf);
    }
}
