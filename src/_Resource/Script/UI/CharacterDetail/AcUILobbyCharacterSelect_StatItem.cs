/*
 * Renders one stat row. SetData labels the row by stat type and sets two sliders to the given
 * current and max values, each divided by a fixed cap: 70 for offence and defence, 270 for health
 * and stamina.
 */
using UnityEngine;

public class AcUIL_CharacterDetail_Stat_Item : MonoBehaviour
{
    #region Member Variables

    UILabel _nameLabel;
    UISlider _minSlider;
    UISlider _maxSlider;
    
    #endregion
    
    #region MonoBehaviour Functions

    void Awake()
    {
        AcGameObject.FindComponent(gameObject, "Label_Name", ref _nameLabel, false);
        AcGameObject.FindComponent(gameObject, "Slider_MinAbility", ref _minSlider, false);
        AcGameObject.FindComponent(gameObject, "Slider_MaxAbility", ref _maxSlider, false);
    }

    #endregion
    
    #region CreateUI_Functions

    /// <summary>
    /// For example, offence with a current value of 35 and a max of 56 sets the sliders to 0.5 and
    /// 0.8.
    /// </summary>
    public void SetData(AcE_STAT_TYPE statType, float minValue, float maxValue)
    {
        float maxAbilityValue = 0;
            
        switch(statType)
        {
            case AcE_STAT_TYPE.Offence:
                _nameLabel.text = LocalizationDB.Dynamic("공격력");
                maxAbilityValue = 70f;
                break;
            case AcE_STAT_TYPE.Defence:
                _nameLabel.text = LocalizationDB.Dynamic("방어력");
                maxAbilityValue = 70f;
                break;
            case AcE_STAT_TYPE.Health:
                _nameLabel.text = LocalizationDB.Dynamic("체력");
                maxAbilityValue = 270f;
                break;
            case AcE_STAT_TYPE.Stamina:
                _nameLabel.text = LocalizationDB.Dynamic("스테미너");
                maxAbilityValue = 270f;
                break;
        }

        _minSlider.value = minValue / maxAbilityValue;
        _maxSlider.value = maxValue / maxAbilityValue;
    }

    #endregion
    
    #region Enums

    /// <summary>
    /// The stat panel creates its rows in this order and indexes them by these integer values, so
    /// reordering the members changes which row shows which stat.
    /// </summary>
    public enum AcE_STAT_TYPE
    {
        Offence,
        Defence,
        Health,
        Stamina,
    }

    #endregion
}
