/*
 * Configures one map icon sprite for several cases: a fixed mob icon, ability icons per
 * MapIconType, time-trail filming states and team monster icons. Each initializer sets the sprite
 * name and an NGUI depth, then renames the GameObject to that depth and calls MakePixelPerfect.
 * Most initializers then shrink the icon to 0.8. SetGrayScale toggles gray rendering without
 * touching the sprite.
 */
using BlackSurvival.Model;
using UnityEngine;

public class FieldMapSkillIcon : MonoBehaviour
{
  public UISprite SkillIcon;

  public void Init_Wickline()
  {
    // {0:000} pads the number to three digits, so 8 gives "Ingame_Mob_Abil_Icon_008".
    this.SkillIcon.spriteName = string.Format("Ingame_Mob_Abil_Icon_{0:000}", (object) 8);
    this.SkillIcon.depth = 29;
    ((Object) this.SkillIcon.gameObject).name = this.SkillIcon.depth.ToString();
    this.SkillIcon.MakePixelPerfect();
    this.SkillIcon.transform.localScale = Vector3.one * 0.8f;
  }

  public void Init(MapIconType type, int mob = 0)
  {
    switch (type)
    {
      case MapIconType.Torso:
        this.SkillIcon.spriteName = "Ingame_Char_Abil_Icon_011";
        break;
      case MapIconType.Azael:
        this.SkillIcon.spriteName = "Ingame_Char_Abil_Icon_001";
        break;
      case MapIconType.Azael_Team:
        this.SkillIcon.spriteName = "Ingame_Char_Abil_Icon_010";
        break;
      case MapIconType.SuperEye:
        // With mob left at 0 the sprite name is not changed and keeps whatever it had before.
        if (mob != 0)
        {
          this.SkillIcon.spriteName = string.Format("Ingame_Mob_Abil_Icon_{0:000}", (object) mob);
          break;
        }
        break;
      case MapIconType.HieAndSeek:
        this.SkillIcon.spriteName = "Ingame_Char_Abil_Icon_003";
        break;
      case MapIconType.PeaceZone:
        this.SkillIcon.spriteName = "Ingame_Char_Abil_Icon_004";
        break;
      case MapIconType.NoItemSearchZone:
        this.SkillIcon.spriteName = "Ingame_Char_Abil_Icon_005";
        break;
      case MapIconType.BurnZone:
        this.SkillIcon.spriteName = "Ingame_Char_Abil_Icon_006";
        break;
      case MapIconType.RandomBox:
        this.SkillIcon.spriteName = "Ingame_Abil_Icon_skill_backlight";
        break;
      case MapIconType.Octagon:
        this.SkillIcon.spriteName = "Ingame_Char_Abil_Icon_012";
        break;
      case MapIconType.Marionette:
        this.SkillIcon.spriteName = "Ingame_Char_Abil_Icon_013";
        break;
    }
    // The depth is the enum's numeric value plus 15, so a MapIconType value of 3 gets depth 18.
    // Types without a sprite case still get a depth and a name.
    this.SkillIcon.depth = (int) (type + 15);
    ((Object) this.SkillIcon.gameObject).name = this.SkillIcon.depth.ToString();
    this.SkillIcon.MakePixelPerfect();
    // HieAndSeek keeps its pixel-perfect size; every other type is scaled to 0.8.
    if (type == MapIconType.HieAndSeek)
      return;
    this.SkillIcon.transform.localScale = Vector3.one * 0.8f;
  }

  public void Init_TimeTrail(TimeTrailStatus status)
  {
    // A status outside the three filming states leaves the sprite unchanged. Unlike the other
    // initializers, no 0.8 scale is applied here.
    switch (status)
    {
      case TimeTrailStatus.FILMING:
        this.SkillIcon.spriteName = "Ingame_Char_Abil_Icon_007";
        break;
      case TimeTrailStatus.FILMING_READY:
        this.SkillIcon.spriteName = "Ingame_Char_Abil_Icon_008";
        break;
      case TimeTrailStatus.FILMING_COMPLETE:
        this.SkillIcon.spriteName = "Ingame_Char_Abil_Icon_009";
        break;
    }
    this.SkillIcon.depth = 25;
    ((Object) this.SkillIcon.gameObject).name = this.SkillIcon.depth.ToString();
    this.SkillIcon.MakePixelPerfect();
  }

  /// <summary>
  /// Uses the same three-digit mob sprite pattern as Init_Wickline, with the team number as the
  /// suffix, e.g. 12 gives "Ingame_Mob_Abil_Icon_012", at depth 16.
  /// </summary>
  public void InitMonsterIconByTeam(int mob_team)
  {
    this.SkillIcon.spriteName = string.Format("Ingame_Mob_Abil_Icon_{0:000}", (object) mob_team);
    this.SkillIcon.depth = 16;
    ((Object) this.SkillIcon.gameObject).name = this.SkillIcon.depth.ToString();
    this.SkillIcon.MakePixelPerfect();
    this.SkillIcon.transform.localScale = Vector3.one * 0.8f;
  }

  public void SetGrayScale(bool isGray) => this.SkillIcon.GrayScale(isGray);
}
