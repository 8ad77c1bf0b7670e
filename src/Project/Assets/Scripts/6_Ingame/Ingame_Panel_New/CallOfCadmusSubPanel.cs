/*
 * Fills this panel's item slots with one slot per child item id of each inventory item whose
 * ItemData has a childItemList. Each slot gets the bound skill's data, the mother item and the
 * child id. Unused slots are hidden before base.SetData runs.
 */
using System.Collections.Generic;
using BlackSurvival.Model;

// 카드모스의 부름 창: 가방에서 진화할 수 있는 아이템마다, 진화해서 될 아이템 한 칸씩.
public class CallOfCadmusSubPanel : FieldSkillSubPanel
{
  public List<CallOfCadmusSubPanelItem> items;

  protected override void SetData()
  {
    int index = 0;
    foreach (FieldItem mother in Ingame.inst.player.inventory.FieldItems)
    {
      if (mother.ItemData?.childItemList == null)
        continue;
      foreach (int child in mother.ItemData.childItemList)
      {
        // With no free slot or no bound skill context, the loop over this mother's children
        // breaks. The outer loop goes on, but it breaks again on its next child, so no more slots
        // are filled.
        if (index >= this.items.Count || this.bindSkillContext == null)
          break;
        this.items[index].gameObject.SetActive(true);
        this.items[index++].SetItemData(this.bindSkillContext.skillData, mother.item, child, this.close);
      }
    }
    // Hides every slot past the last one filled.
    for (; index < this.items.Count; ++index)
      this.items[index].gameObject.SetActive(false);
    base.SetData();
  }
}
