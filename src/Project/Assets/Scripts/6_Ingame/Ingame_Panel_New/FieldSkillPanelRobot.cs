/*
 * Hosts the field-skill panel and picks a sub-panel from the bound skill each time it opens.
 * SetSkillId must run before opening. OnOpened takes the robot sub-panel for either turret skill
 * and the Call of Cadmus sub-panel for that skill. It hands the chosen sub-panel the player's
 * skill context, subscribes to its label and option events, then activates it. OnClose
 * unsubscribes and deactivates it, so the title, tooltip and option list are fed only while it is
 * open.
 */
using BlackSurvival.Model;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FieldSkillPanel : Ingame_Panel<FieldSkillPanel>
{
  public FieldSkillSubPanel robotSubPanel;
  public FieldSkillSubPanel callOfCadmusSubPanel;
  public UILabel titleLabel;
  public ArchTooltip spriteToolTip;
  private Skill bindSkillId;
  private FieldSkillSubPanel currentOpenSubPanel;
  /// <summary>
  /// Collects option strings sent by the open sub-panel; it is cleared on each open and read
  /// through GetOptionParam.
  /// </summary>
  private List<string> optionParams = new List<string>();

  protected override void _Awake() => this.SetOption(Ingame_Panel<FieldSkillPanel>.Options.Closable);

  public void SetSkillId(int skillId)
  {
    // Undefined ids are ignored, leaving the previously bound skill in place.
    if (!Enum.IsDefined(typeof (Skill), (object) skillId))
      return;
    this.bindSkillId = (Skill) skillId;
  }

  protected override void _OnDestroy()
  {
  }

  protected override void OnClose()
  {
    // If no sub-panel was opened, there is nothing to undo.
    if (!((UnityEngine.Object) this.currentOpenSubPanel != (UnityEngine.Object) null))
      return;
    // Removes the handlers added in OnOpened, so reopening the same sub-panel does not stack
    // duplicate subscriptions.
    this.currentOpenSubPanel.OnSetLabel -= new FieldSkillSubPanel.SetLabelHandler(this.SetLable);
    this.currentOpenSubPanel.OnAddOption -= new FieldSkillSubPanel.AddOptionHandler(this.AddOptionParam);
    this.currentOpenSubPanel.gameObject.SetActive(false);
  }

  protected override void OnInit() => this.OnOpen();

  protected override void OnOpened()
  {
    if (this.bindSkillId == Skill.NONE)
    {
      AcLogger.LogError("[FieldSkillPanel.OnOpen] bindSkillId is Null or NONE");
    }
    else
    {
      // The context is looked up by the skill's data id, with no prepared skill.
      CharacterSkillContext skillContext = Ingame.inst.player.FindSkillContext(this.bindSkillId.data().id, (PrepareSkill) null);
      this.currentOpenSubPanel = (FieldSkillSubPanel) null;
      switch (this.bindSkillId)
      {
        case Skill.ACTIVATE_TURRET:
        case Skill.ACTIVATE_TURRET_TEAM:
          this.currentOpenSubPanel = this.robotSubPanel;
          break;
        case Skill.CALL_OF_CADMUS:
          this.currentOpenSubPanel = this.callOfCadmusSubPanel;
          break;
      }
      if ((UnityEngine.Object) this.currentOpenSubPanel == (UnityEngine.Object) null)
      {
        AcLogger.LogError("[FieldSkillPanel.OnOpen] openSubPanel is Null");
      }
      else
      {
        // Subscribing must come before SetActive(true). Activation runs the sub-panel's OnEnable,
        // which raises OnSetLabel at once, so a later subscription would miss the first title and
        // tooltip.
        this.optionParams.Clear();
        this.currentOpenSubPanel.SetBindSkillContext(skillContext);
        this.currentOpenSubPanel.OnSetLabel += new FieldSkillSubPanel.SetLabelHandler(this.SetLable);
        this.currentOpenSubPanel.OnAddOption += new FieldSkillSubPanel.AddOptionHandler(this.AddOptionParam);
        this.currentOpenSubPanel.gameObject.SetActive(true);
      }
    }
  }

  public void SelectField(int fieldType)
  {
  }

  private void Reset()
  {
  }

  private void UpdateButton()
  {
  }

  private void UpdateMap()
  {
  }

  public void OnActivate()
  {
  }

  public void SelectItem(FieldItem fieldItem)
  {
  }

  private void SetLable((string, string) labelSet)
  {
    // Item1 becomes the title and Item2 the tooltip text.
    this.titleLabel.text = labelSet.Item1;
    this.spriteToolTip.Text = labelSet.Item2;
  }

  public void AddOptionParam(string option)
  {
    if (this.optionParams == null)
      return;
    this.optionParams.Add(option);
  }

  public List<string> GetOptionParam() => this.optionParams;
}
