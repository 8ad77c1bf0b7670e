/*
 * Fills one stance button. It sets the icon and name from the stance, writes a colored, localized
 * percent line for each nonzero rate, and stacks only those lines vertically. Select and Cancel
 * switch the selected look on and off.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

public class CharacterStanceButton : MonoBehaviour {
    public CharacterStance stance;
    public UISprite iconStance;
    public UISprite buttonStance;
    public UILabel labelName;
    public UILabel labelOffenceRate;
    public UILabel labelDeffenceRete;
    public UILabel labelFindEnemyRate;
    public UILabel labelBeFindRate;
    public UILabel labelBasicRate;
    public UISprite selectedBackground;

    /// <summary>
    /// These three values set the vertical layout of the rate labels in SetDesc.
    /// </summary>
    private const float baseHeight = 30f;
    private const float plusHeight = 20f;
    private const float hightGap = 40f;

    void Awake()
    {
    }

    /// <summary>
    /// Labels for zero rates keep their old text and position. Example with three nonzero rates:
    /// the y values are 30 + 3*20 - 40i, giving 90, 50 and 10.
    /// </summary>
    public void SetDesc(float offenceRate, float deffenceRate, float findEnemyRate, float beFindRate, float itemFindRate) {
        iconStance.spriteName = stance.GetSpriteName();
        labelName.text = stance.GetName();

        List<UILabel> usedLabels = new List<UILabel>();
        if(offenceRate != 0) {
            labelOffenceRate.text = string.Format("{0}{1} [b]{2}[/b][-]", GetColor(offenceRate), LocalizationDB.Dynamic("공격력"), GetPercentText(offenceRate)); 
            usedLabels.Add(labelOffenceRate);
        }

        if(deffenceRate != 0) {
            labelDeffenceRete.text = string.Format("{0}{1} [b]{2}[/b][-]", GetColor(deffenceRate), LocalizationDB.Dynamic("방어력"), GetPercentText(deffenceRate));
            usedLabels.Add(labelDeffenceRete);
        }

        if(findEnemyRate != 0) {
            labelFindEnemyRate.text = string.Format("{0}{1} [b]{2}[/b][-]", GetColor(findEnemyRate), LocalizationDB.Dynamic("적 발견"), GetPercentText(findEnemyRate));
            usedLabels.Add(labelFindEnemyRate);
        }
        if(beFindRate != 0) {
            // Colored with isReverse set, so a higher chance of being found gets the bad-change
            // color.
            labelBeFindRate.text = string.Format("{0}{1} [b]{2}[/b][-]", GetColor(beFindRate, true), LocalizationDB.Dynamic("발견될 확률"), GetPercentText(beFindRate));
            usedLabels.Add(labelBeFindRate);
        }

        if(itemFindRate != 0) {
            labelBasicRate.text = string.Format("{0}{1} [b]{2}[/b][-]", GetColor(itemFindRate), LocalizationDB.Dynamic("아이템 발견률"), GetPercentText(itemFindRate));
            usedLabels.Add(labelBasicRate);
        }
        for(var i =0; i< usedLabels.Count; i++) {
            usedLabels[i].transform.localPosition = new Vector2(usedLabels[i].transform.localPosition.x, baseHeight + usedLabels.Count * plusHeight - hightGap * i);
        }
        
    }

    /// <summary>
    /// Rates are fractions: 0.25 shows as +25%, and -0.5 shows as -50%, taking its minus sign from
    /// the number.
    /// </summary>
    private string GetPercentText(float rate) {
        if(rate > 0) {
            return string.Format("+{0}%", (rate * 100));
        }
        return string.Format("{0}%", (rate * 100));
    }

    /// <summary>
    /// Zero gets a neutral tag. Positive and negative rates get opposite tags, and isReverse swaps
    /// them.
    /// </summary>
    private string GetColor(float rate, bool isReverse = false) {
        if(rate == 0) {
            return "[C3BEACFF]";
        } else if(rate > 0) {
            if(isReverse) {
                return "[DE6B5B]";
            }
            return "[69E291]";
        } else {
            if(isReverse) {
                return "[69E291]";
            }
            return "[DE6B5B]";
        }
    }

    public void Select() {
        SetSelectedBackground(true);
    }

    public void Cancel() {
        SetSelectedBackground(false);
    }

    /// <summary>
    /// The same flag both sets the button's grayscale and shows the selected background.
    /// </summary>
    private void SetSelectedBackground(bool isSelected) {
        buttonStance.GrayScale(isSelected);
        selectedBackground.gameObject.SetActive(isSelected);
    }
}
