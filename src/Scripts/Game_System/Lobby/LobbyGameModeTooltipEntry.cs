/*
 * Represents one tooltip row. SetText adds inline color tags by entry type, fills the two labels
 * and returns the height used, which the tooltip subtracts to place the next row.
 */
using UnityEngine;

public class LobbyGameModeTootipEntry : MonoBehaviour
{
    public class SummaryEntry
    {
        public SummaryEntryType entryType;
        public string mainText;
        public string subText;
        public float topMarginY;
    }

    public enum SummaryEntryType
    {
        None,
        Noraml,
        Warning,
        Mode,
        Reward,
    }

    public UILabel mainDesc;
    public UILabel subDesc;

    private SummaryEntryType entryType;
     
    private void Awake()
    {

    }

    public void SetPosition(float Y)
    {
        transform.localPosition = new Vector2(transform.localPosition.x, Y);
    }

    /// <summary>
    /// The returned height is the main label's size plus, when the tagged sub text is non-empty,
    /// the sub label's size, with the sub label placed directly under the main one. Without sub
    /// text, the main label's line spacing is subtracted instead. Warning tags only the main text,
    /// and None adds no tags.
    /// </summary>
    public float SetText(SummaryEntryType entryType, string mainText, string subText)
    {
        mainDesc.text = string.Empty;
        subDesc.text = string.Empty;

        switch (entryType)
        {
            case SummaryEntryType.Mode:
                mainText = "[ffffff]" + mainText;
                subText = "[4BAFEFFF]" + subText;
                break;
            case SummaryEntryType.Warning:
                mainText = "[eb3d3e]" + mainText;
                break;
            case SummaryEntryType.Noraml:
            case SummaryEntryType.Reward:
                mainText = "[ffffff]" + mainText;
                break;
        }

        float offsetY = 0;

        if (!string.IsNullOrEmpty(mainText))
        {
            mainDesc.text = mainText;
            offsetY += mainDesc.localSize.y;
        }

        if (!string.IsNullOrEmpty(subText))
        {
            subDesc.text = subText; 
            subDesc.transform.localPosition = new Vector2(mainDesc.transform.localPosition.x, mainDesc.transform.localPosition.y - offsetY);
            offsetY += subDesc.localSize.y;
        }
        else
        {
            offsetY -= mainDesc.spacingY;
        }

        return offsetY;
    }
}
