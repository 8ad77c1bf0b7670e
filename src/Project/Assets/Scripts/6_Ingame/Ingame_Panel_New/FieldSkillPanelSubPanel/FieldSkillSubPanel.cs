/*
 * The base class for field-skill sub-panels. Enabling runs OnOpen, which calls OnInit once per
 * instance and then SetData. The base SetData raises OnSetLabel with a title and tooltip taken
 * from the bound context when it is a use-item context. Disabling calls Reset, and AddOptionParam
 * forwards option strings through OnAddOption to whichever panel subscribed.
 */
using BlackSurvival.Model;
using System;
using UnityEngine;

public class FieldSkillSubPanel : MonoBehaviour
{
  private bool isInit;
  protected CharacterSkillContext bindSkillContext;
  protected Skill bindSkillId;

  public event FieldSkillSubPanel.SetLabelHandler OnSetLabel;

  public event FieldSkillSubPanel.AddOptionHandler OnAddOption;

  public bool IsInit => this.isInit;

  private void OnEnable() => this.OnOpen();

  private void OnDisable() => this.Reset();

  protected virtual void OnOpen()
  {
    // isInit is set only after OnInit returns, so an exception there makes the next enable try
    // OnInit again.
    if (!this.isInit)
    {
      this.OnInit();
      this.isInit = true;
    }
    this.SetData();
  }

  protected virtual void OnInit()
  {
  }

  protected virtual void SetData()
  {
    FieldSkillSubPanel.SetLabelHandler onSetLabel = this.OnSetLabel;
    // With no subscriber the label is dropped, which is why the host subscribes before activating
    // the sub-panel.
    if (onSetLabel == null)
      return;
    onSetLabel(this.GetLableSet(this.bindSkillContext));
  }

  protected virtual void Reset()
  {
  }

  protected virtual void FrameCallback()
  {
  }

  protected void close() => Ingame_Panel<FieldSkillPanel>.inst.close();

  public Skill GetBindSkillId() => this.bindSkillId;

  protected void SetBindSkillId(int skillId)
  {
    if (!Enum.IsDefined(typeof (Skill), (object) skillId))
      return;
    this.bindSkillId = (Skill) skillId;
  }

  protected virtual (string, string) GetLableSet(CharacterSkillContext ctx)
  {
    if (ctx != null)
    {
      CharacterSkillContext_UseItem skillContextUseItem = ctx.Casting<CharacterSkillContext_UseItem>();
      if (skillContextUseItem != null)
        return (skillContextUseItem.GetPanelTitle(), skillContextUseItem.GetPanelTooltip());
    }
    // A null context, or one that Casting does not turn into a use-item context, yields two empty
    // strings.
    return (string.Empty, string.Empty);
  }

  public void SetBindSkillContext(CharacterSkillContext ctx)
  {
    // The first non-null context stays bound and later calls are ignored; passing null leaves the
    // slot unset.
    if (this.bindSkillContext != null)
      return;
    this.bindSkillContext = ctx;
  }

  public void AddOptionParam(string option)
  {
    FieldSkillSubPanel.AddOptionHandler onAddOption = this.OnAddOption;
    if (onAddOption == null)
      return;
    onAddOption(option);
  }

  public delegate void SetLabelHandler((string Title, string Desc) labelSet);

  public delegate void AddOptionHandler(string option);
}
