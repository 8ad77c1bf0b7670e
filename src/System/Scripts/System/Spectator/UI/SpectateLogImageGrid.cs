/*
 * Pools image icons under a UIGrid with 70 by 70 cells. Add reuses the first inactive icon, or
 * else creates a child object with an ArchImageRenderer and caches it. Clear only deactivates
 * icons, so the cache grows to the largest image count ever shown at once and is never trimmed.
 * Every added image ends at depth 11 and a height of 60.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpectateLogImageGrid : MonoBehaviour
{
    public UIGrid grid;

    private const int BASE_RATIO_HEIGHT = 60;
    private const int IMAGE_GRID_SNAP_BASIC = 70;
    private const int IMAGE_GRID_SNAP_TRAP = 80;

    private List<Icon> cacheIcons = new List<Icon>();

    private void Awake()
    {
        grid.cellHeight = IMAGE_GRID_SNAP_BASIC;
        grid.cellWidth = IMAGE_GRID_SNAP_BASIC;
    }

    public void Clear()
    {
        cacheIcons.ForEach(icon =>
        {
            icon.Clear();
        });
    }

    public void Add(Object imageObject)
    {
        Icon icon = null;

        if (cacheIcons.Exists(x=>x.IsClear))
        {
            icon = cacheIcons.Find(x => x.IsClear);
            icon.Active();
            icon.renderer.resource = imageObject;
        }
        else
        {
            GameObject go = NGUITools.AddChild(grid.gameObject);
            go.name = "renderer";
            ArchImageRenderer renderer = go.AddComponent<ArchImageRenderer>();
            renderer.resource = imageObject;
            icon = new Icon(renderer);
            cacheIcons.Add(icon);
        }

        // The native size is taken first with Free aspect. The aspect source is then switched to
        // BasedOnHeight before the height is set to 60, so the width is derived from the height.
        UIWidget widget = icon.renderer.widget;
        widget.depth = 11;
        widget.keepAspectRatio = UIWidget.AspectRatioSource.Free;
        widget.MakePixelPerfect();

        widget.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
        widget.height = BASE_RATIO_HEIGHT;
    }

    public void UpdatePosition()
    {
        grid.Reposition();
    }

    public class Icon
    {
        public ArchImageRenderer renderer;

        public Icon(ArchImageRenderer renderer)
        {
            this.renderer = renderer;
        }

        public void Active()
        {
            renderer.gameObject.SetActive(true);
        }

        public void Clear()
        {
            renderer.gameObject.SetActive(false);
        }

        /// <summary>
        /// An icon counts as free when its renderer object is inactive itself, whatever its
        /// parents' state.
        /// </summary>
        public bool IsClear
        {
            get { return !renderer.gameObject.activeSelf; }
        }
    }
}
