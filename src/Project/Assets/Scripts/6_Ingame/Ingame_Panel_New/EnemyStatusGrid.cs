/*
 * A grid of enemy status icons that keeps a growing pool of prefab instances and only ever adds to
 * it. Init must supply the prefab before the first SetStatus. Each SetStatus shows one icon per
 * entry, hides the extras and lays the grid out again.
 */
using BlackSurvival.Model;
using System.Collections.Generic;
using UnityEngine;

public class EnemyStatusGrid : UIGrid
{
  private GameObject prefabStatus;
  private List<EnemyStatusIcon> icons;

  private void Awake() => this.icons = new List<EnemyStatusIcon>();

  public void Init(GameObject prefab) => this.prefabStatus = prefab;

  public void SetStatus(List<EnemyStatus> status)
  {
    // Only the shortfall is created: 5 statuses with 3 pooled icons adds 2, while 2 statuses with
    // 3 icons adds none.
    int missingCount = 0;
    if (status.Count > this.icons.Count)
      missingCount = status.Count - this.icons.Count;
    for (int index = 0; index < missingCount; ++index)
    {
      GameObject child = NGUITools.AddChild(this.gameObject, this.prefabStatus);
      if ((Object) child != (Object) null)
      {
        EnemyStatusIcon component = child.GetComponent<EnemyStatusIcon>();
        this.icons.Add(component);
      }
    }
    for (int index = 0; index < this.icons.Count; ++index)
    {
      EnemyStatusIcon icon = this.icons[index];
      if (status.Count > index)
      {
        EnemyStatusType statusType = status[index].statusType;
        // Only Wound entries change the sprite and force a 58x58 size; other types are just
        // activated.
        if (statusType == EnemyStatusType.Wound)
        {
          icon.SetImage(status[index].GetWoundType().GetIconSprite());
          icon.sprite.SetDimensions(58, 58);
        }
        icon.gameObject.SetActive(true);
      }
      else
        icon.gameObject.SetActive(false);
    }
    // Re-lays out the children after their active states have changed.
    this.Reposition();
  }

  public void Reset()
  {
    for (int index = 0; index < this.icons.Count; ++index)
      this.icons[index].gameObject.SetActive(false);
  }
}
