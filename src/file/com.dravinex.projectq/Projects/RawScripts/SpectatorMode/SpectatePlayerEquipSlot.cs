/*
 * Shows one equipped item. The slot displays its icon, its grade colour on two ring sprites, an
 * amount label and a stat tooltip. Passing null clears the slot. Awake finds the widgets by child
 * path, so it must run before UpdateSlot. The inventory subclass reuses this display and only
 * rewrites the amount label.
 */
using UnityEngine;

public class SpectatePlayerEquipSlot : SpectatePlayerItemSlot
{
    protected UITexture texture;
    protected GradeCircle grade;
    protected UILabel amountLabel;
    protected ArchTooltip tooltip;
    protected EquipmentSlotType slotType;

    /// <summary>
    /// Reset to empty when the slot clears; _data is only replaced when a non-null item arrives.
    /// </summary>
    private string _itemNum = string.Empty;
    private ItemData _data;

    public string p_itemNum { get { return _itemNum; } }
    public ItemData p_data { get { return _data; } }

    protected void Awake()
    {
        this.texture = AcGameObject.FindComponent<UITexture>(transform, "Texture");
        // GradeCircle is a struct that holds the two sprite references, so setting its colour
        // changes both sprites.
        this.grade = new GradeCircle(transform);
        this.amountLabel = AcGameObject.FindComponent<UILabel>(transform, "Label");
        this.slotType = GetComponent<EquipmentSlotType>();

        // Adds a tooltip anchored bottom-left with auto size and font size 22.
        if (this.tooltip == null)
        {
            this.tooltip = gameObject.AddComponent<ArchTooltip>();
            this.tooltip.autoSize = true;
            this.tooltip.pivot = UIWidget.Pivot.BottomLeft;
            this.tooltip.fontSize = 22;
        }
    }

    public override void Clear()
    {
        UpdateSlot(null);
    }

    /// <summary>
    /// Compares against the slot type declared by the EquipmentSlotType component on this object.
    /// </summary>
    public bool IsMatchedType(BlackSurvival.Model.ItemType type)
    {
        return this.slotType.SlotType == type;
    }

    public override void UpdateSlot(BlackSurvival.Model.FieldItem item)
    {
        if (item == null)
        {
            this.texture.mainTexture = null;
            this.grade.color = Color.white;
            this.amountLabel.text = string.Empty;
            this.tooltip.Text = string.Empty;
            this._itemNum = string.Empty;
            return;
        }

        int stat = 0;
        this._itemNum = item.fieldItemCode;
        this._data = item.ItemData;
        this.texture.mainTexture = item.ItemData.GetIconTexture();
        // The grade colour comes from the item data's hex string with "#" added in front.
        this.grade.color = ColorHandler.HexadecimalToColor("#" + item.ItemData.GetGradeColor(false));

        // Weapons show offenceAdd and other items show defenceAdd; the value is truncated, so 12.7
        // becomes 12.
        if (_data.itemType == BlackSurvival.Model.ItemType.WEAPON)
            stat = (int)item.offenceAdd;
        else
            stat = (int)item.defenceAdd;

        this.tooltip.Text = _data.StatDesc(stat);

        // Items with a loading capacity show loaded/capacity, for example "3/5", anchored at the
        // bottom at (22, -52). Throwing weapons show a count such as "x4". Any other item shows no
        // label.
        if (_data.loadingCapacity > 0)
        {
            this.amountLabel.pivot = UIWidget.Pivot.Bottom;
            this.amountLabel.transform.localPosition = new Vector2(22f, -52f);
            this.amountLabel.text = string.Format("{0}/{1}", item.loadingQuantity, _data.loadingCapacity);
        }
        else if (_data.itemType == BlackSurvival.Model.ItemType.WEAPON &&
                _data.weaponType == BlackSurvival.Model.AcE_WEAPON_TYPE.THROW) //투척
        {
            this.amountLabel.pivot = UIWidget.Pivot.BottomLeft;
            this.amountLabel.transform.localPosition = Vector2.one * 22f;
            this.amountLabel.text = string.Format("x{0}", item.quantity); 
        }
        else
        {
            this.amountLabel.pivot = UIWidget.Pivot.BottomLeft;
            this.amountLabel.transform.localPosition = Vector2.one * 22f;
            this.amountLabel.text = string.Empty;
        }
    }

    /// <summary>
    /// Pairs the grade sprite with its nested copy so both always get the same colour.
    /// </summary>
    public struct GradeCircle
    {
        private UISprite grade1;
        private UISprite grade2;

        public GradeCircle(Transform transform)
        {
            this.grade1 = AcGameObject.FindComponent<UISprite>(transform, "Grade");
            this.grade2 = AcGameObject.FindComponent<UISprite>(transform, "Grade/Grade (1)");
        }

        public Color color
        {
            // Reads only the first sprite; the setter writes both.
            get { return grade1.color; }
            set { this.grade1.color = this.grade2.color = value; }
        }
    }
}
