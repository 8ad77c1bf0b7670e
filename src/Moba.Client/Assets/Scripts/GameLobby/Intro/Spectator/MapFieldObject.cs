/*
 * Drives one map area's marker: its image, name plate, warning and ban overlays, and safety
 * effect. Awake finds the child widgets by path, applies the Normal look, and widens the plate for
 * long names. The two SetupMapStatus overloads switch between looks: one tints the sprite, the
 * other tints the ArchTweenButton. EnableColorTween starts an Update loop that pulses the image
 * between white and red.
 */
using BlackSurvival.Model;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 이 클래스는 스펙테이터 전용입니다.
/// </summary>
public class MapFieldObject : MonoBehaviour
{
    private UISprite MapImg;
    private GameObject Warning;
    private GameObject Ban;
    private Transform WarningTransform;
    private UILabel mapName;
    private UISprite nameback;
    private UISprite warningback;
    private UISprite redEffect;

    /// <summary>
    /// Resting local position of the name label. The Normal and plain Ban looks use it as is, and
    /// the shifted looks use it as their base.
    /// </summary>
    private Vector3 namePosition;
    /// <summary>
    /// Width added to each side of the name plate. It also scales how far the name shifts in the
    /// warning and ban looks.
    /// </summary>
    private int panelAppend;
    private ArchTweenButton button;
    public UISprite SafetyEffect { get; set; }
    public TweenAlpha SafetyTweenAlpha { get; set; }

    public void _Awake()
    {
        Awake();
    }

    private void Awake()
    {
        button = gameObject.GetComponent<ArchTweenButton>();
        mapName = AcGameObject.FindComponent<UILabel>(transform, "Nameback/Label_MapName");
        namePosition = mapName.transform.localPosition;
        nameback = AcGameObject.FindComponent<UISprite>(transform, "Nameback");
        MapImg = GetComponent<UISprite>();
        Warning = transform.Find("Spr_Warning").gameObject;
        WarningTransform = transform.Find("Spr_Warning/Spr_WarningIcon");
        warningback = AcGameObject.FindComponent<UISprite>(transform, "Spr_Warning");
        redEffect = AcGameObject.FindComponent<UISprite>(transform, "Spr_Warning/Sprite");
        SafetyEffect = AcGameObject.FindComponent<UISprite>(transform, "SafetyEffect");
        SafetyTweenAlpha = AcGameObject.FindComponent<TweenAlpha>(transform, "SafetyEffect");
        Ban = transform.Find("Spr_Ban").gameObject;
        // This runs before the width check, so every marker starts in the Normal look. It needs
        // SafetyEffect and the other lookups above to be set already.
        SetupMapStatus(FieldStatus.Normal, false);
        mapName.effectStyle = UILabel.Effect.Outline8;

        var v3 = mapName.CalculateBounds();
        // Wide names widen the plate. For example, extents.x of 70 gives panelAppend 30: the plate
        // grows by 60, both overlays match it, and the ban and warning icons move 30 units left.
        if (v3.extents.x > 50)
        {
            panelAppend = (int)v3.extents.x - 40;
            nameback.SetDimensions(nameback.width + (panelAppend * 2), nameback.height);
            namePosition = mapName.transform.localPosition;
            warningback.SetDimensions(nameback.width, nameback.height);
            redEffect.SetDimensions(nameback.width, nameback.height);
            Ban.transform.localPosition = new Vector3(Ban.transform.localPosition.x - panelAppend, Ban.transform.localPosition.y);
            WarningTransform.localPosition = new Vector3(WarningTransform.localPosition.x - panelAppend, WarningTransform.localPosition.y);
        }
        else
        {
            // Short names keep the plate size but still shift right by 24 * 0.3 = 7.2 units in the
            // shifted looks.
            panelAppend = 24;
        }
    }

    /// <summary>
    /// Sprite-based looks, used by Awake. Ban with isForeverRestriction darkens the image and shows
    /// the ban overlay. Ban without it keeps the image white but grayscaled. A status with no case
    /// here changes only the safety sprite's enabled flag.
    /// </summary>
    public void SetupMapStatus(FieldStatus _Status, bool isForeverRestriction)
    {
        // The safety sprite component is disabled for every status, even Normal, which only
        // activates its GameObject.
        SafetyEffect.enabled = false;

        switch (_Status)
        {
            case FieldStatus.Normal:
                MapImg.color = Color.white;
                Warning.SetActive(false);
                MapImg.GrayScale(false);
                Ban.SetActive(false);
                mapName.color = new Color32(252, 255, 255, 255);
                mapName.transform.localPosition = namePosition;
                SafetyEffect.gameObject.SetActive(true);
                break;
            case FieldStatus.PreBan:
                MapImg.color = Color.white;
                Warning.SetActive(true);
                MapImg.GrayScale(false);
                Ban.SetActive(false);
                mapName.color = new Color32(252, 175, 42, 220);
                mapName.transform.localPosition = new Vector3(namePosition.x + (panelAppend * 0.3f), namePosition.y);
                SafetyEffect.gameObject.SetActive(false);
                break;
            case FieldStatus.Ban:
                Warning.SetActive(false);
                MapImg.GrayScale(true);
                if (isForeverRestriction)
                {
                    MapImg.color = new Color32(70, 70, 70, 255);
                    Ban.SetActive(true);
                    mapName.transform.localPosition = new Vector3(namePosition.x + (panelAppend * 0.3f), namePosition.y);
                }
                else
                {
                    MapImg.color = Color.white;
                    Ban.SetActive(false);
                    mapName.transform.localPosition = namePosition;
                }
                mapName.color = new Color32(120, 114, 114, 255);
                SafetyEffect.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// The same looks applied to the ArchTweenButton's color and grayscale, with ForeverBan as a
    /// status of its own instead of a flag. It needs the button that Awake fetches with
    /// GetComponent.
    /// </summary>
    public void SetupMapStatus(FieldStatus _Status)
    {
        SafetyEffect.enabled = false;

        switch (_Status)
        {
            case FieldStatus.Normal:
                button.color = Color.white;
                Warning.SetActive(false);
                button.GrayScale(false);
                Ban.SetActive(false);
                mapName.color = new Color32(252, 255, 255, 255);
                mapName.transform.localPosition = namePosition;
                SafetyEffect.gameObject.SetActive(true);
                break;
            case FieldStatus.PreBan:
                button.color = Color.white;
                Warning.SetActive(true);
                button.GrayScale(false);
                Ban.SetActive(false);
                mapName.color = new Color32(252, 175, 42, 220);
                mapName.transform.localPosition = new Vector3(namePosition.x + (panelAppend * 0.3f), namePosition.y);
                SafetyEffect.gameObject.SetActive(false);
                break;
            case FieldStatus.Ban:
                Warning.SetActive(false);
                button.GrayScale(true);
                button.color = Color.white;
                Ban.SetActive(false);
                mapName.transform.localPosition = namePosition;
                mapName.color = new Color32(120, 114, 114, 255);
                SafetyEffect.gameObject.SetActive(false);
                break;
            case FieldStatus.ForeverBan:
                Warning.SetActive(false);
                button.GrayScale(true);
                button.color = new Color32(70, 70, 70, 255);
                Ban.SetActive(true);
                mapName.transform.localPosition = new Vector3(namePosition.x + (panelAppend * 0.3f), namePosition.y);
                mapName.color = new Color32(120, 114, 114, 255);
                SafetyEffect.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Set by EnableColorTween. While true, Update pulses MapImg between white and red.
    /// </summary>
    private bool startTween;

    public enum Phase
    {
        WHITE,
        RED,
    }

    private Phase phase;
    private float tick = 0;

    /// <summary>
    /// Turning the pulse off restores white but keeps phase and tick, so the next start resumes
    /// mid-pulse.
    /// </summary>
    public void EnableColorTween(bool enabled)
    {
        this.startTween = enabled;

        if (enabled == false)
        {
            MapImg.color = Color.white;
        }
    }

    private void Update()
    {
        if (this.startTween == false)
        {
            return;
        }

        if (this.phase == Phase.WHITE)
        {
            // Each half lasts 0.5 seconds. For example, tick 0.25 gives bounce 0.5, halfway
            // between the two colors. At bounce 1 the phase flips and tick restarts.
            var bounce = Mathf.Min(this.tick / 0.5f, 1f);
            MapImg.color = Color.Lerp(Color.white, Color.red, bounce);

            if (bounce >= 1f)
            {
                this.phase = Phase.RED;
                this.tick = 0f;
            }
        }
        else if (this.phase == Phase.RED)
        {
            var bounce = Mathf.Min(this.tick / 0.5f, 1f);
            MapImg.color = Color.Lerp(Color.red, Color.white, bounce);

            if (bounce >= 1f)
            {
                this.phase = Phase.WHITE;
                this.tick = 0f;
            }
        }

        // Time is added after the color is set, so the first frame of each half shows its starting
        // color.
        this.tick += Time.deltaTime;
    }
}
