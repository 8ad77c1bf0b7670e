/*
 * Tooltip that builds, on first use, a sliced background sprite as a child of this object with a
 * label inside it. It is shown either on a click or by calling Show. Init creates the sprite and
 * label once, loads the common atlas into a static cache shared by all tooltips, and leaves them
 * hidden. UpdateUI then sizes, positions and layers them at the recorded open position. Setting
 * Size, Text or depth while the tooltip is open re-runs UpdateUI, and a click-opened tooltip
 * closes in Update once this object is no longer selected.
 */
using System;
using UnityEngine;

public class ArchTooltip : MonoBehaviour
{
    // Settable parameters
    [SerializeField]
    private Vector2 size = new Vector2(100f, 60f);
    /// <summary>
    /// Not serialized. It is the gap between the label and the sprite edge, and with autoSize it is
    /// added to the printed label size.
    /// </summary>
    private Vector2 padding = new Vector2(20f, 20f);
    [SerializeField]
    private Color panelColor = Color.black;
    [SerializeField, Range(0f, 1f)]
    private float panelAlpha = 0.8f;
    public int fontSize = 20;
    [SerializeField]
    private Color fontColor = Color.white;
    [SerializeField]
    private string text = "tooltip";
    /// <summary>
    /// Added to the negated pivot offset so the label sits at the sprite's centre for any pivot.
    /// </summary>
    private static readonly Vector2 LABEL_OFFSET = new Vector2(0.5f, 0.5f);
    private static readonly bool TOOLTIP_HAVE_COLLIDER = false;
    private const string BACKGROUND_SPRITE_NAME = "Ingame_Common_Box";
    private static UIAtlas atlasCache;
    private UILabel uiLabel;
    private UISprite uiSprite;
    private ArchTooltip.OpenType openType;
    /// <summary>
    /// Null means UpdateUI picks the next free depth above the parent widget each time it runs.
    /// </summary>
    private int? depth;
    public UIWidget.Pivot pivot;
    private bool isOpen;
    private Vector3 opendPosition;
    public bool autoSize;
    public NGUIText.Alignment alignment;
    public int spacingX;
    public int spacingY;
    public bool localization;
    public int limitWidth;

    public Vector2 Size
    {
        get
        {
            return this.size;
        }
        set
        {
            this.size = value;
            if (this.isOpen)
            {
                this.UpdateUI();
            }
        }
    }

    public string Text
    {
        get
        {
            return this.text;
        }
        set
        {
            this.text = value;
            if (this.isOpen)
            {
                this.UpdateUI();
            }
        }
    }

    public void SetDepth(int depth)
    {
        this.depth = new int?(depth);
        if (this.isOpen)
        {
            this.UpdateUI();
        }
    }

    protected void OnClick()
    {
        this.Init();
        if (!this.isOpen)
        {
            // Empty text never opens on a click, though Show has no such check.
            if (string.IsNullOrEmpty(this.text))
            {
                return;
            }
            // A click-opened tooltip is anchored at the clicked world point rather than at this
            // object.
            this.opendPosition = UICamera.lastWorldPosition;
            this.openType = ArchTooltip.OpenType.OnClick;
            this.ShowInternal();
        }
        else
        {
            this.Hide();
        }
    }

    public void Show()
    {
        this.Init();
        this.opendPosition = base.transform.position;
        this.openType = ArchTooltip.OpenType.Show;
        this.ShowInternal();
    }

    private void ShowInternal()
    {
        this.UpdateUI();
        this.uiSprite.gameObject.SetActive(true);
        this.isOpen = true;
    }

    public void Hide()
    {
        this.isOpen = false;
        if (this.uiSprite != null)
        {
            this.uiSprite.gameObject.SetActive(false);
        }
    }

    private void Init()
    {
        if (ArchTooltip.atlasCache == null)
        {
            ArchTooltip.atlasCache = AcSingleton<AcResourceManager>.Instance.LoadAtlas(AcE_ATLAS_TYPE.Common);
        }
        if (this.uiSprite == null)
        {
            this.uiSprite = NGUITools.AddSprite(base.gameObject, ArchTooltip.atlasCache, "Ingame_Common_Box", 0);
            this.uiSprite.name = "ToolTip";
            this.uiSprite.color = this.panelColor;
            this.uiSprite.alpha = this.panelAlpha;
            this.uiSprite.type = UIBasicSprite.Type.Sliced;
            if (ArchTooltip.TOOLTIP_HAVE_COLLIDER)
            {
                NGUITools.AddWidgetCollider(this.uiSprite.gameObject);
            }
        }
        if (this.uiLabel == null)
        {
            // The label starts at the maximum int depth; UpdateUI later puts it one above the
            // sprite.
            this.uiLabel = NGUITools.AddWidget<UILabel>(this.uiSprite.gameObject, 2147483647);
            this.uiLabel.name = "text";
            this.uiLabel.color = this.fontColor;
            this.uiLabel.alignment = this.alignment;
            this.uiLabel.spacingX = this.spacingX;
            this.uiLabel.spacingY = this.spacingY;
            this.uiLabel.overflowMethod = UILabel.Overflow.ClampContent;
            this.uiLabel.pivot = UIWidget.Pivot.Center;
        }
        this.uiSprite.gameObject.SetActive(false);
    }

    private void UpdateUI()
    {
        if (this.autoSize && this.uiLabel != null)
        {
            this.uiLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
            this.uiLabel.overflowWidth = this.limitWidth;
            this.uiLabel.fontSize = this.fontSize;
            this.uiLabel.text = ((!this.localization) ? this.text : LocalizationDB.Dynamic(this.text));
            // With autoSize, the panel is the printed text plus the padding. For example, a 150x30
            // printed label with the default 20x20 padding gives a 170x50 panel, which replaces
            // the set size.
            this.size = this.uiLabel.printedSize + this.padding;
        }
        UIWidget uIWidget = NGUITools.FindInParents<UIWidget>(base.gameObject);
        if (this.uiSprite != null && uIWidget != null)
        {
            // An explicit SetDepth value wins over the computed one.
            int depth = (!this.depth.HasValue) ? NGUITools.CalculateNextDepth(uIWidget.gameObject) : this.depth.Value;
            this.uiSprite.SetDimensions((int)this.size.x, (int)this.size.y);
            this.uiSprite.depth = depth;
            this.uiSprite.pivot = this.pivot;
            this.uiSprite.transform.position = this.opendPosition;
            if (ArchTooltip.TOOLTIP_HAVE_COLLIDER)
            {
                NGUITools.UpdateWidgetCollider(this.uiSprite.gameObject);
            }
        }
        if (this.uiLabel != null)
        {
            // The label is inset by the full padding, split evenly around its centre.
            this.uiLabel.SetDimensions((int)this.size.x - (int)this.padding.x, (int)this.size.y - (int)this.padding.y);
            // With a TopLeft pivot (offset 0,1) the vector is (0.5,-0.5), so a 170x50 panel puts
            // the label at (85,-25), the sprite's centre.
            Vector2 vector = -NGUIMath.GetPivotOffset(this.pivot) + ArchTooltip.LABEL_OFFSET;
            this.uiLabel.transform.localPosition = new Vector2(this.size.x * vector.x, this.size.y * vector.y);
            this.uiLabel.fontSize = this.fontSize;
            this.uiLabel.text = ((!this.localization) ? this.text : LocalizationDB.Dynamic(this.text));
            this.uiLabel.depth = this.uiSprite.depth + 1;
        }
    }

    private void Update()
    {
        // Only click-opened tooltips auto-close; those opened with Show stay open until Hide is
        // called.
        if (this.uiSprite != null && this.uiSprite.gameObject.activeSelf && this.openType == ArchTooltip.OpenType.OnClick)
        {
            if (UICamera.selectedObject == base.gameObject)
            {
                return;
            }
            this.Hide();
        }
    }
    private enum OpenType
    {
        OnClick,
        Show
    }
}
