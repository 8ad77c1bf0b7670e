/*
 * Wraps one weapon-mastery widget, finding its sprite, grade label and tooltip parts by child
 * path. Create returns null when the sprite or label is missing, and otherwise hides the widget
 * until SetMasteryInfo fills in the icon and grade and shows it. SetMasteryTooltip shows the
 * tooltip button only for characters with random mastery and wires it to open and close a
 * description.
 */
using System.Text;
using UnityEngine;

using BlackSurvival.Model;


public class MasteryItem
{
    Transform masteryTransform;
    UISprite masterySprite;
    UILabel masteryLabel;
    UILabel masteryDescLabel;

    UIButton tooltipButton;
    UIButton tooltipContentsButton;

    GameObject tooltip;
    GameObject descContainer;

    /// <summary>
    /// Returns null instead of a half-built item when the sprite or grade label is absent.
    /// </summary>
    public static MasteryItem Create(Transform masteryTransform)
    {
        var masteryItem = new MasteryItem(masteryTransform);
        if (masteryItem.masterySprite == null || masteryItem.masteryLabel == null)
        {
            return null;
        }

        masteryItem.masteryTransform.gameObject.SetActive(false);
        return masteryItem;
    }

    /// <summary>
    /// TooltipButton and TooltipButton/Container must exist, since their gameObject is read
    /// directly from Transform.Find.
    /// </summary>
    private MasteryItem(Transform masteryTransform)
    {
        this.masteryTransform = masteryTransform;
        masterySprite = masteryTransform.GetComponent<UISprite>();
        masteryLabel = AcGameObject.FindComponent<UILabel>(this.masteryTransform, "Label");
        masteryDescLabel = AcGameObject.FindComponent<UILabel>(this.masteryTransform, "TooltipButton/Container/Contents");

        tooltipButton = AcGameObject.FindComponent<UIButton>(this.masteryTransform, "TooltipButton");
        tooltipContentsButton = AcGameObject.FindComponent<UIButton>(this.masteryTransform, "TooltipButton/Container/Contents");

        tooltip = this.masteryTransform.Find("TooltipButton").gameObject;
        descContainer = this.masteryTransform.Find("TooltipButton/Container").gameObject;
    }

    /// <summary>
    /// Leaves every reference null; the setters rely on fields assigned by the private constructor.
    /// </summary>
    public MasteryItem()
    {
    }

    public void SetMasteryInfo(AcE_WEAPON_TYPE weaponType, float familiarity, float additionalFamiliarity = 0)
    {
        SetMasterySprite(weaponType);
        // Only the base familiarity decides the grade shown by SetMasteryValue.
        SetMasteryValue(weaponType, familiarity, familiarity + additionalFamiliarity);
        masteryTransform.gameObject.SetActive(true);
    }

    private void SetMasterySprite(AcE_WEAPON_TYPE weaponType)
    {
        // Logs the previous sprite name before it is replaced.
        AcLogger.DebugHighlight("[MasteryItem.SetMasterySprite] sprite name : {0}", masterySprite.spriteName);
        masterySprite.spriteName = WeaponTypeExtension.GetIconName(weaponType);
    }

    private void SetMasteryValue(AcE_WEAPON_TYPE weaponType, float baseFamiliarity, float maxFamiliarity)
    {
        var vetGrade = GameDB.battle.GetMasteryRankDataByWeaponType(weaponType, baseFamiliarity).grade;
        string gradeName = vetGrade.GetName();
        masteryLabel.text = string.Format("{0}", gradeName);
    }

    public void SetMasteryTooltip(bool isRandomMastery, int characterNumber)
    {
        tooltip.SetActive(isRandomMastery);
        if (isRandomMastery)
        {
            // Handlers are cleared before adding, so repeated calls do not stack duplicate
            // listeners.
            tooltipButton.onClick.Clear();
            tooltipButton.onClick.Add(new EventDelegate(() => 
                {
                    // Opens the description and fills its text for this character on every click.
                    descContainer.SetActive(true);
                    SetTooltipContents(characterNumber);
                }
            ));

            tooltipContentsButton.onClick.Clear();
            tooltipContentsButton.onClick.Add(new EventDelegate(() =>
            {
                // Clicking the description text closes it again.
                descContainer.SetActive(false);
            }
            ));
        }
    }

    private void SetTooltipContents(int characterNumber)
    {
        AcLogger.Debug("[MasteryItem.SetTooltipContents] characterNumber is {0}", characterNumber);
        StringBuilder sb = new StringBuilder();
        // The key ends in the character number, e.g. 7 gives "Lobby_RUI/Character/Mastery_INFO_7".
        sb.Append("Lobby_RUI/Character/Mastery_INFO_");
        sb.Append(characterNumber);
        masteryDescLabel.text = LocalizationDB.Dynamic(sb.ToString());
    }
}
