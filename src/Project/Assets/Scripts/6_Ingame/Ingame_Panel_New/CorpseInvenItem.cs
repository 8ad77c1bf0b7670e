/*
 * Drives one inventory slot widget. SetInven either shows an empty "none" state or fills the icon,
 * the "name xN" label, the broken-weapon mark and the point label from a FieldItem. The slot keeps
 * an item and an empty flag, which callers read back through GetItemInfo and IsEmpty. Scale, alpha
 * and background depth are set from outside.
 */
using BlackSurvival.Model;
using UnityEngine;

public class CorpseInvenItem : MonoBehaviour
{
  public UIWidget InvenItemWidget;
  public UITexture InvenItemIcon;
  public UILabel InvenItemName;
  public UILabel InvenItemPoint;
  public UISprite MainBG;
  public GameObject brokenMark;
  public GameObject LabelNone;
  private FieldItem ItemInfo;
  private bool isUpGetButton;
  private bool isEmpty;

  private void Awake()
  {
    // A placeholder item with code 0 and an empty field code, so GetItemInfo returns an object
    // even before any SetInven call.
    this.ItemInfo = new FieldItem();
    this.ItemInfo.item = 0;
    this.ItemInfo.fieldItemCode = "";
    this.isUpGetButton = false;
    this.isEmpty = true;
  }

  public Transform GetTransform => this.transform;

  public bool IsUpGetButton
  {
    get => this.isUpGetButton;
    set => this.isUpGetButton = value;
  }

  public void SetLocalScale(Vector3 _Scale) => this.transform.localScale = _Scale;

  public void SetAlpha(float _Alpha) => this.InvenItemWidget.alpha = _Alpha;

  public void SetInven(FieldItem fieldItem)
  {
    if (fieldItem == null)
    {
      this.isEmpty = true;
      this.SetItemIcon((ItemData) null);
      ((Behaviour) this.InvenItemIcon).enabled = false;
      this.brokenMark.SetActive(false);
      this.LabelNone.SetActive(true);
      this.InvenItemName.text = "";
      this.InvenItemPoint.text = "";
    }
    else
    {
      this.isEmpty = false;
      this.SetItemIcon(fieldItem.ItemData);
      // This is assigned only in the non-null branch, so after SetInven(null) GetItemInfo still
      // returns the previous item; check IsEmpty first.
      this.ItemInfo = fieldItem;
      ((Behaviour) this.InvenItemIcon).enabled = true;
      this.brokenMark.SetActive(fieldItem.weaponAlmostBroken);
      this.LabelNone.SetActive(false);
      // For example, an item named Knife with quantity 3 shows "Knife x3".
      this.InvenItemName.text = string.Format("{0} x{1}", (object) fieldItem.ItemData.GetItemName(), (object) fieldItem.quantity);
      this.InvenItemPoint.text = fieldItem.GetFieldCompletePoint();
    }
  }

  private void SetItemIcon(ItemData itemData)
  {
    // With no UITexture assigned, the icon is left alone.
    if ((Object) this.InvenItemIcon == (Object) null)
      return;
    if (itemData == null)
    {
      this.InvenItemIcon.mainTexture = (Texture) null;
    }
    else
    {
      Texture2D iconTexture = itemData.GetIconTexture();
      this.InvenItemIcon.mainTexture = (Texture) iconTexture;
    }
  }

  public void UnloadAllAssests() => this.InvenItemIcon.mainTexture = (Texture) null;

  public void SetDepthButton(bool isDepthHigh)
  {
    // A higher NGUI depth draws later within the same panel: true moves the background to 9 and
    // false puts it back at 6.
    if (isDepthHigh)
      this.MainBG.depth = 9;
    else
      this.MainBG.depth = 6;
  }

  /// <summary>
  /// This reads the none-label's active flag rather than isEmpty; the two agree as long as only
  /// SetInven toggles LabelNone.
  /// </summary>
  public bool SelectInvenItem() => !this.LabelNone.activeSelf;

  public FieldItem GetItemInfo() => this.ItemInfo;

  public bool IsEmpty() => this.isEmpty;
}
