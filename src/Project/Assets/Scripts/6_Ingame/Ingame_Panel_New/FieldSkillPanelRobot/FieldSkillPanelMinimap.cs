/*
 * Drives the minimap inside the robot sub-panel. UpdateField gathers the fields when they are
 * missing and moves the anchor to the player's current field. It shows only that field and its
 * neighbours and refreshes every field's status from the game's field info. SelectMap marks one
 * field as selected, moves the select icon over it and reports its field type to the robot
 * sub-panel. Reset hides the icon and clears all selections.
 */
using UnityEngine;

public class FieldSkillPanelMinimap : MonoBehaviour
{
  public RobotSubPanel robotSubPanel;
  private int currentTargetFieldType = 0;
  public Transform anchor;
  private Transform mapTrasform;
  public UISprite selectIcon;
  private FieldSkillPanelField[] fields;

  private void Awake()
  {
  }

  private void OnInit()
  {
    this.currentTargetFieldType = 0;
    // Only SEOUL picks the Seoul map; any other map type uses Lumia.
    this.mapTrasform = AcGameObject.FindComponent<Transform>(this.transform, Ingame.inst.game.GetMapType == MapType.SEOUL ? "MapAll/Seoul" : "MapAll/Lumia");
    this.mapTrasform.gameObject.SetActive(true);
    this.fields = this.mapTrasform.GetComponentsInChildren<FieldSkillPanelField>();
  }

  public void Reset()
  {
    this.SetActiveSelectIcon(false);
    if (this.fields == null)
      return;
    this.ResetSelected();
  }

  public void SetIcon(string IconName) => this.selectIcon.spriteName = IconName;

  public void UpdateField()
  {
    // OnInit runs here whenever the fields have not been gathered, and the error is logged each
    // time that happens.
    if (this.fields == null)
    {
      AcLogger.LogError("[FieldSkillPanelMinimap.UpdateField] fields is Null");
      this.OnInit();
    }
    FieldTypeData currentfieldData = Ingame.inst.player.CurrentfieldData;
    if (currentfieldData == null)
    {
      foreach (FieldSkillPanelField field in this.fields)
        field.gameObject.SetActive(false);
    }
    else
    {
      // A missing neighbour list counts as empty, so only the target field stays visible.
      System.Collections.Generic.List<int> intList = currentfieldData.nearField == null ? new System.Collections.Generic.List<int>() : currentfieldData.nearField;
      // The anchor moves only when the player's field differs from the stored target, which then
      // takes the current field's code.
      if (Ingame.inst.player.currentFieldType != this.currentTargetFieldType)
      {
        this.currentTargetFieldType = currentfieldData.code;
        this.anchor.localPosition = (Vector3) new Vector2((float) currentfieldData.SkillPanelPositionX, (float) currentfieldData.SkillPanelPositionY);
      }
      foreach (FieldSkillPanelField field in this.fields)
      {
        if (field.FieldType == this.currentTargetFieldType || intList.Contains((int) field.FieldType))
          field.gameObject.SetActive(true);
        else
          field.gameObject.SetActive(false);
        // Status is refreshed for hidden fields too, using the field type as the index into
        // fieldInfos.
        field.SetFieldObject(Ingame.inst.game.fieldInfo.fieldInfos[(int) field.FieldType]);
      }
    }
  }

  public void SelectMap(ButtonProperty property)
  {
    // Matches the clicked ButtonProperty's optionNumber to a field; a click with no match changes
    // nothing.
    FieldSkillPanelField field = System.Array.Find<FieldSkillPanelField>(this.fields, (System.Predicate<FieldSkillPanelField>) (x => (int) x.FieldType == property.optionNumber));
    if (!((UnityEngine.Object) field != (UnityEngine.Object) null))
      return;
    System.Array.ForEach<FieldSkillPanelField>(this.fields, (System.Action<FieldSkillPanelField>) (x =>
    {
      if ((int) x.FieldType == (int) field.FieldType)
        x.SetSelected(true);
      else
        x.SetSelected(false);
    }));
    this.SetActiveSelectIcon(true);
    this.selectIcon.transform.position = (Vector3) field.IconTransform;
    this.robotSubPanel.SelectField((int) field.FieldType);
  }

  private void ResetSelected() => System.Array.ForEach<FieldSkillPanelField>(this.fields, (System.Action<FieldSkillPanelField>) (x => x.SetSelected(false)));

  private void SetActiveSelectIcon(bool active)
  {
    // Skips SetActive when the icon is already in the requested state.
    if (this.selectIcon.gameObject.activeSelf == active)
      return;
    this.selectIcon.gameObject.SetActive(active);
  }
}
