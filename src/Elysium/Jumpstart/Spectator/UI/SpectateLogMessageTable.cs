/*
 * Shows one log entry as a table holding an optional row of images above a text message. Build
 * sets the text, then waits two end-of-frame yields before repositioning the image grid and then
 * the table. AddImage returns the same instance so Build can be chained after it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpectateLogMessageTable : MonoBehaviour
{
    public UITable table;
    public SpectateLogImageGrid imageGrid;
    public UILabel message;

    public void Clear()
    {
        imageGrid.Clear();
        message.text = string.Empty;
        table.Reposition();
    }

    public void Build(string message)
    {
        this.message.text = message;

        StartCoroutine(_ResetPosition());
    }

    IEnumerator _ResetPosition()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        imageGrid.UpdatePosition();
        table.Reposition();
    }


    
    public SpectateLogMessageTable AddImage(List<Object> renderers)
    {
        foreach (Object obj in renderers)
        {
            imageGrid.Add(obj);
        }

        return this;
    }
}
