/*
 * Shows one row of the live log. It fills the time label and message table from a LogParagraph,
 * sets the time label at y -34 when the entry has images and at y -22 otherwise, and hides the row
 * on Clear. IsShowing checks whether the row overlaps the parent panel.
 */
using UnityEngine;

public class SpectateLiveLogItem : MonoBehaviour
{
    private const float TIME_LABEL_SIMPLE_Y = -22f;
    private const float TIME_LABEL_IMAGE_Y = -34f;

    public UILabel timeLabel;
    public SpectateLogMessageTable messageTable;
    private UIPanel uiPanel;

    private void Awake()
    {
        uiPanel = NGUITools.FindInParents<UIPanel>(transform);
    }

    public void Clear()
    {
        messageTable.Clear();
        gameObject.SetActive(false);
    }
  

    public void UpdateLog(SpectateLogPanel.LogParagraph log)
    {
        // Clears first so that a reused row drops the previous entry's images and text.
        messageTable.Clear();

        gameObject.SetActive(true);
        timeLabel.text = log.TimeLabel;

        if (log.ExistImage)
        {
            timeLabel.transform.localPosition = new Vector2(timeLabel.transform.localPosition.x, TIME_LABEL_IMAGE_Y);
            messageTable.AddImage(log.Images)
                              .Build(log.Message);
        }
        else
        {
            timeLabel.transform.localPosition = new Vector2(timeLabel.transform.localPosition.x, TIME_LABEL_SIMPLE_Y);
            messageTable.Build(log.Message);
        }
    }

    /// <summary>
    /// The row's top is its world y, and its bottom is taken as twice the widget bounds'
    /// half-height below that point. It counts as showing when the panel's bottom-left corner lies
    /// below the row top and its top-left corner lies above the row bottom. This needs the UIPanel
    /// found in Awake.
    /// </summary>
    public bool IsShowing()
    {
        // Container 의 bounds 가지고 설정
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(transform);
        Vector2 localUpPos = new Vector2(0, transform.position.y - bounds.extents.y * 2);
        Vector2 axisPushedWorldPos = transform.TransformPoint(localUpPos);

        float maxY = transform.position.y;
        float minY = axisPushedWorldPos.y;

        return uiPanel.worldCorners[0].y < maxY && uiPanel.worldCorners[1].y > minY;
    }
}
