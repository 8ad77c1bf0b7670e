/*
 * One clickable field area on the skill panel's minimap. Awake finds its child widgets by path and
 * measures the map-name label. For wide names it widens the name, warning and red-effect
 * backgrounds and shifts the ban and warning icons left to match. SetupMapStatus shows the normal,
 * pre-ban or ban look and toggles the collider so banned fields can't be clicked. SetSelected
 * tints the button with the colour saved by the last status update.
 */
using BlackSurvival.Model;
using UnityEngine;

public class FieldSkillPanelField : MonoBehaviour
{
  private readonly Color selected_color = (Color) new Color32((byte) 145, (byte) 206, (byte) 0, byte.MaxValue);
  private GameObject Warning;
  private GameObject Ban;
  private Transform WarningTransform;
  private UILabel mapName;
  private UISprite nameback;
  private UISprite warningback;
  private UISprite redEffect;
  private Vector3 namePosition;
  private PolygonCollider2D mapCollider;
  private ArchTweenButton button;
  private int panelAppend;
  private Color normalColor;
  private int fieldType = 0;
  private bool isSelected;

  /// <summary>
  /// Read from ButtonProperty.optionNumber on every access.
  /// </summary>
  public int FieldType => this.GetComponent<ButtonProperty>().optionNumber;

  public bool IsSelected => this.isSelected;

  private void Awake()
  {
    this.isSelected = false;
    // These lookups depend on children named Nameback, Spr_Warning and Spr_Ban with the listed
    // sub-paths.
    this.mapName = AcGameObject.FindComponent<UILabel>(this.transform, "Nameback/Label_MapName");
    this.nameback = AcGameObject.FindComponent<UISprite>(this.transform, "Nameback");
    this.warningback = AcGameObject.FindComponent<UISprite>(this.transform, "Spr_Warning");
    this.redEffect = AcGameObject.FindComponent<UISprite>(this.transform, "Spr_Warning/Sprite");
    this.Ban = this.transform.Find("Spr_Ban").gameObject;
    this.Warning = this.transform.Find("Spr_Warning").gameObject;
    this.mapCollider = this.GetComponent<PolygonCollider2D>();
    this.button = this.GetComponent<ArchTweenButton>();
    this.WarningTransform = this.transform.Find("Spr_Warning/Spr_WarningIcon");
    this.mapName.effectStyle = UILabel.Effect.Outline8;
    Bounds bounds = this.mapName.CalculateBounds();
    this.namePosition = this.mapName.transform.localPosition;
    // A label whose half-width exceeds 50 widens the backgrounds: a half-width of 70 gives
    // panelAppend 30, so the name back grows by 60 and the icons move 30 left. Narrower names keep
    // their sizes, with panelAppend 24 used only for the name shift.
    if ((double) bounds.extents.x > 50.0)
    {
      this.panelAppend = (int) bounds.extents.x - 40;
      this.nameback.SetDimensions(this.nameback.width + this.panelAppend * 2, this.nameback.height);
      this.namePosition = this.mapName.transform.localPosition;
      this.warningback.SetDimensions(this.nameback.width, this.nameback.height);
      this.redEffect.SetDimensions(this.nameback.width, this.nameback.height);
      this.Ban.transform.localPosition = new Vector3(this.Ban.transform.localPosition.x - (float) this.panelAppend, this.Ban.transform.localPosition.y, 0.0f);
      this.WarningTransform.localPosition = new Vector3(this.WarningTransform.localPosition.x - (float) this.panelAppend, this.WarningTransform.localPosition.y, 0.0f);
    }
    else
      this.panelAppend = 24;
  }

  public Vector2 IconTransform => new Vector2(this.nameback.transform.position.x, this.nameback.transform.position.y + 0.2f);

  public void SetFieldObject(MiniMapData data) => this.SetupMapStatus(data.status, data.IsForeverRestriction());

  public void SetSelected(bool isSelected)
  {
    this.isSelected = isSelected;
    // Deselecting restores normalColor, which SetupMapStatus records, so the field returns to its
    // status colour.
    this.button.color = isSelected ? this.selected_color : this.normalColor;
  }

  public void SetupMapStatus(FieldStatus _Status, bool isForeverRestriction)
  {
    switch (_Status)
    {
      case FieldStatus.Normal:
        this.Warning.SetActive(false);
        this.button.GrayScale(false);
        this.Ban.SetActive(false);
        this.mapName.transform.localPosition = this.namePosition;
        this.mapCollider.enabled = true;
        break;
      case FieldStatus.PreBan:
        this.Warning.SetActive(true);
        this.button.GrayScale(false);
        this.Ban.SetActive(false);
        // The name shifts right by 30% of panelAppend: 9 units when panelAppend is 30, or 7.2 with
        // the default 24.
        this.mapName.transform.localPosition = new Vector3(this.namePosition.x + (float) this.panelAppend * 0.3f, this.namePosition.y, 0.0f);
        this.mapCollider.enabled = true;
        break;
      case FieldStatus.Ban:
        this.Warning.SetActive(false);
        this.button.GrayScale(true);
        // A permanent restriction darkens the button to grey 70 and shows the ban mark; a
        // temporary ban stays white with no mark. Both kinds disable the collider.
        if (isForeverRestriction)
        {
          this.button.color = (Color) new Color32((byte) 70, (byte) 70, (byte) 70, byte.MaxValue);
          this.Ban.SetActive(true);
          this.mapName.transform.localPosition = new Vector3(this.namePosition.x + (float) this.panelAppend * 0.3f, this.namePosition.y, 0.0f);
        }
        else
        {
          this.button.color = Color.white;
          this.Ban.SetActive(false);
          this.mapName.transform.localPosition = this.namePosition;
        }
        this.mapCollider.enabled = false;
        break;
    }
    // The current colour becomes normalColor unless the field is selected and not banned. This
    // keeps the green selection tint from being stored as the normal colour, while a ban always
    // overwrites it.
    if (!this.isSelected || _Status == FieldStatus.Ban)
      this.normalColor = this.button.color;
  }
}
