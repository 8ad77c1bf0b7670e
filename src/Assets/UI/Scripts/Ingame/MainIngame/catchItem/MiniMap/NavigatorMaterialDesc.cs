/*
 * Shows one material row. Clear hides the row, SetHave shows the name with the icon at opaque
 * white, and SetNoneHave shows "name : fields" without the icon. GetLabelWidth exposes the label
 * width for layout.
 */
using UnityEngine;

public class NavigatorMaterialDesc : MonoBehaviour
{
    public UILabel desc;

    public UISprite icon;

    public GameObject bgIcon;

    void Awake()
    {
    }

    public void Clear()
    {
        bgIcon.SetActive(false);
        desc.text = string.Empty;
        icon.gameObject.SetActive(false);
    }

    public void SetHave(string itemName, string targetItemName)
    {
        bgIcon.SetActive(true);
        icon.gameObject.SetActive(true);
        icon.color = new Color32(255,255,255,255);
        desc.text = itemName;
    }

    public void SetNoneHave(string itemName, string fields)
    {
        bgIcon.SetActive(true);
        icon.gameObject.SetActive(false);
        desc.text = string.Format("{0} : {1}", itemName
            , fields);
    }

    public int GetLabelWidth()
    {
        return desc.width;
    }
}
