/*
 * A sub-panel entry for an evolution choice. SetItemData looks up a mother item and a child item
 * by code and fills the icon, name, weapon type, condition and property list from the child. It
 * shows the child's skill icon when the child has a skill. The select button stays disabled until
 * the socket's evolution-condition check calls back. OnClickSelectButton runs the stored action,
 * then sends the evolution request; on its completion callback it logs an action and plays the
 * item effect.
 */
using System.Text;
using UnityEngine;

public class CallOfCadmusSubPanelItem : FieldSkillSubPanel
{
  public UITexture itemTexture;
  public UILabel itemNameLable;
  public UILabel itemVeteranLable;
  public UILabel itemInfoLabel;
  public UILabel itemConditionLabel;
  public UISprite skillIconSprite;
  public GameObject skillInfoPanel;
  public UILabel skillInfoLabel;
  public ArchTweenButton selectButton;
  private SkillData bindSkillData;
  private ItemData bindMotherItem;
  private ItemData bindChildItem;
  private System.Action selectAction;
  /// <summary>
  /// Reused across calls and cleared before each property list is built.
  /// </summary>
  private System.Text.StringBuilder propertyBuilder = new System.Text.StringBuilder();

  private void Awake()
  {
  }

  private void OnDisable()
  {
    this.selectAction = (System.Action) null;
    this.skillInfoPanel.gameObject.SetActive(false);
    this.skillIconSprite.gameObject.SetActive(false);
  }

  public void SetItemData(
    SkillData useSkillData,
    int motherItemCode,
    int childItemCode,
    System.Action selectAction = null)
  {
    ItemData itemData1 = GameDB.item.Find(motherItemCode);
    ItemData itemData2 = GameDB.item.Find(childItemCode);
    // If either lookup fails, an error is logged and the previous bindings and labels stay as they
    // were.
    if (itemData1 == null || itemData2 == null)
    {
      AcLogger.LogError("[EvolutionSubPanelItem.SetItemData] motherItem or childItem is Null");
    }
    else
    {
      if (useSkillData == null)
      {
        AcLogger.LogError("[EvolutionSubPanelItem.SetItemData] skillData is Null");
      }
      else
      {
        this.bindSkillData = useSkillData;
        this.bindMotherItem = itemData1;
        this.bindChildItem = itemData2;
        this.itemTexture.mainTexture = itemData2.GetIconTexture();
        this.itemNameLable.text = itemData2.GetItemName();
        this.itemVeteranLable.text = itemData2.GetWeaponTypeName();
        this.itemConditionLabel.text = itemData2.GetItemConditionDesc();
        this.propertyBuilder.Clear();
        for (int index = 0; index < itemData2.properties.Count; ++index)
        {
          // Entries are separated by newlines with no trailing one, so two properties give two
          // lines of "label value".
          if (index > 0)
            this.propertyBuilder.Append("\n");
          (string Item1, string Item2) itemOptionLable = itemData2.properties[index].GetItemOptionLable();
          this.propertyBuilder.AppendFormat("{0} {1}", (object) itemOptionLable.Item1, (object) itemOptionLable.Item2);
        }
        this.itemInfoLabel.text = this.propertyBuilder.ToString();
        SkillData skillData = itemData2.skillData;
        if (skillData != null)
        {
          // The StatusIcons atlas is assigned before the sprite name, so the name resolves against
          // that atlas.
          this.skillIconSprite.atlas = AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.StatusIcons);
          this.skillIconSprite.spriteName = skillData.GetIconSprite();
          this.skillInfoLabel.text = skillData.GetDescAdd();
          this.skillIconSprite.gameObject.SetActive(true);
        }
        else
          this.skillIconSprite.gameObject.SetActive(false);
        // Disabled first, so the button can't be pressed before CheckEvolutionCondition invokes
        // its callback; if that callback never runs, the button stays disabled.
        this.selectButton.isEnable(false);
        Ingame_Socket.Instance.CheckEvolutionCondition(motherItemCode, childItemCode, (System.Action) (() => this.selectButton.isEnable(true)));
        // Stored last, so a call that fails validation above leaves any earlier action in place
        // until OnDisable clears it.
        this.selectAction = selectAction;
      }
    }
  }

  public void OnClickSelectButton()
  {
    if (this.bindMotherItem == null || this.bindChildItem == null)
    {
      AcLogger.LogError("[EvolutionSubPanelItem.OnClickSelectButton] bindMotherItem or bindChildItem is Null");
    }
    else
    {
      // Goes on only when the child is in the mother's childItemList and a select action was
      // supplied; otherwise the click does nothing.
      if (!this.bindMotherItem.childItemList.Contains(this.bindChildItem.code) || this.selectAction == null)
        return;
      // The select action runs before the evolution request is sent, not when it completes.
      System.Action selectAction = this.selectAction;
      if (selectAction != null)
        selectAction();
      Ingame_Socket.Instance.EvolutionFieldItem(this.bindMotherItem.code, this.bindChildItem.code, this.bindSkillData, (System.Action) (() =>
      {
        // The log key is "Actionlog1_" plus the child code, e.g. code 301 gives "Actionlog1_301".
        Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, LocalizationDB.Dynamic("Actionlog1_" + (object) this.bindChildItem.code), "");
        // The sound manager may be missing; the action log has already been written either way.
        if (AcSingleton<AcSoundManager>.Instance == null)
          return;
        AcSingleton<AcSoundManager>.Instance.PlaySkillEffect(AcE_SKILL_EFFECT_TYPE.ITEM_EFFECT, 0, this.bindChildItem.code);
      }));
    }
  }

  public void OnClickSkillIcon()
  {
    // Toggles the description panel; OnDisable hides it again.
    if ((Object) this.skillInfoPanel != (Object) null)
      this.skillInfoPanel.SetActive(!this.skillInfoPanel.activeSelf);
  }
}
