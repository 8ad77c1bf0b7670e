/*
 * Inventory slot that reuses the equip slot display but shows the quantity only above one, for
 * example "x3", and nothing for 1.
 */
using UnityEngine;

public class SpectatePlayerInventorySlot : SpectatePlayerEquipSlot
{
    public override void UpdateSlot(BlackSurvival.Model.FieldItem item)
    {
        base.UpdateSlot(item);

        if(item == null)
        {
            this.amountLabel.text = string.Empty;
        }
        else
        {
            this.amountLabel.text = item.quantity > 1 ? string.Format("x{0}", item.quantity) : string.Empty;
        }       
    }
}
