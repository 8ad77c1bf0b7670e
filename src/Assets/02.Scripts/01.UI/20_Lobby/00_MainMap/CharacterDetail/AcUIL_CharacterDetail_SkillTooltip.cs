using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// Shows a skill tooltip next to a skill icon. SetData fills the name, type and cooldown, and
/// description, toggles three flag icons, fills reused status-effect rows, then sizes the
/// background and position from the measured label and row heights. While the tooltip is active,
/// Update hides it on a mouse-down over anything except its background or the flag icons.
/// </summary>
public class AcUIL_CharacterDetail_SkillTooltip : MonoBehaviour
{
    #region Member Variables
    UISprite _bgSprite;
    UILabel _skillNameLabel;
    UILabel _skillTypeLabel;
    UILabel _skillDescLabel;

    GameObject _lineObj;
    UIGrid _iconGrid;
    GameObject _noMissIconObj;
    GameObject _noCriticalIconObj;
    GameObject _noAnimalIconObj;
    UITable _statusEffectsTable;

    /// <summary>
    /// Row pool that only grows; rows past the current skill's count are hidden instead of
    /// destroyed.
    /// </summary>
    List<AcUIL_CharacterDetail_SkillTooltip_StatusEffectItem> _statusEffectItems = new List<AcUIL_CharacterDetail_SkillTooltip_StatusEffectItem>();
    #endregion


    #region Base Method
    void Awake()
    {
        AcGameObject.FindComponent(gameObject, "Sprite_Bg", out _bgSprite);
        AcGameObject.FindComponent(gameObject, "Label_SkillName", out _skillNameLabel);
        AcGameObject.FindComponent(gameObject, "Label_SkillType", out _skillTypeLabel);
        AcGameObject.FindComponent(gameObject, "Label_Desc", out _skillDescLabel);
        AcGameObject.FindComponent(gameObject, "Grid_TypeIcons", out _iconGrid);
        _noMissIconObj = AcGameObject.FindChild(gameObject, "Sprite_NotMiss");
        _noCriticalIconObj = AcGameObject.FindChild(gameObject, "Sprite_NotCritical");
        _noAnimalIconObj = AcGameObject.FindChild(gameObject, "Sprite_NotAnimal");

        _lineObj = AcGameObject.FindChild(gameObject, "Sprite_Line");
        AcGameObject.FindComponent(gameObject, "Table_StatusEffects", out _statusEffectsTable);
    }

    void Update()
    {
        // A click that selects no UI object, or selects the background, leaves the tooltip open.
        if (Input.GetMouseButtonDown(0) && (UICamera.selectedObject != null) && UICamera.selectedObject != _bgSprite.gameObject)
        {
            if (!IsSelectIcon())
            {
                gameObject.SetActive(false);
            }
        }
    }
    #endregion


    #region Method
    bool IsSelectIcon()
    {
        return (UICamera.selectedObject == _noMissIconObj || 
                UICamera.selectedObject == _noCriticalIconObj || 
                UICamera.selectedObject == _noAnimalIconObj);
    }

    /// <summary>
    /// The tooltip grows upward with its content: with a description 60 high and no effects, the
    /// background becomes 750 x 208 and the position is the icon position plus (-58, 168.5).
    /// </summary>
    public void SetData(SkillData skillData, Vector2 iconLocalPos)
    {
        Vector2 TOOLTIP_LOCAL_POS_OFFSET = new Vector2(-58f, 108.5f);

        gameObject.SetActive(true);
        _skillNameLabel.text = skillData.GetName();
        _skillTypeLabel.text = string.Format("{0}\n{1}", skillData.GetSkillTypeDesc(), skillData.getCooltimeDesc());
        _skillDescLabel.text = string.Format("[BABABA]{0}[-]", skillData.GetDesc());

        _noMissIconObj.SetActive(skillData.alwaysHit);
        _noCriticalIconObj.SetActive(!skillData.criticalHappen);
        _noAnimalIconObj.SetActive(skillData.PlayerTarget);
        _iconGrid.Reposition();

        // Called even when the skill has no effects, so rows left over from an earlier skill get
        // hidden.
        CreateStatusEffectItems(skillData.statusEffects);
        if ((skillData.statusEffects == null) || (0 == skillData.statusEffects.Count))
        {
            _lineObj.SetActive(false);
            _bgSprite.SetDimensions(750, 148 + (int)_skillDescLabel.localSize.y);
            transform.localPosition = iconLocalPos + TOOLTIP_LOCAL_POS_OFFSET + new Vector2(0, _skillDescLabel.localSize.y);
        }
        else
        {
            _lineObj.SetActive(true);
            _bgSprite.SetDimensions(750, 148 + (int)_skillDescLabel.localSize.y + GetStatusEffectViewSize());
            transform.localPosition = iconLocalPos + TOOLTIP_LOCAL_POS_OFFSET + new Vector2(0, _skillDescLabel.localSize.y + GetStatusEffectViewSize());
        }
    }

    /// <summary>
    /// A null list is treated as empty. Sorting happens in place, so the skill's own list is left
    /// sorted. Example: 3 codes and 1 pooled row create 2 rows, and all 3 are shown.
    /// </summary>
    void CreateStatusEffectItems(List<int> datas)
    {
        if (datas == null)
        {
            datas = new List<int>();
        }
        datas.Sort();
        int createCount = datas.Count - _statusEffectItems.Count;
        for (int i = 0; i < createCount; ++i)
        {
            AcUIL_CharacterDetail_SkillTooltip_StatusEffectItem item = AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_CharacterDetail_SkillTooltip_StatusEffectItem>(_statusEffectsTable.transform, "UIL_CharacterDetail_SkillTooltip_StatusEffectItem");
            item.Init();
            _statusEffectItems.Add(item);
        }

        for (int i = 0; i < _statusEffectItems.Count; ++i)
        {
            if (i < datas.Count)
            {
                _statusEffectItems[i].gameObject.SetActive(true);
                _statusEffectItems[i].SetData(datas[i]);
            }
            else
            {
                _statusEffectItems[i].gameObject.SetActive(false);
            }
        }

        _statusEffectsTable.Reposition();
    }

    /// <summary>
    /// Sum of the table's top padding, each active row's height plus twice the padding, and 6:
    /// padding 4 with two 40-high rows gives 4 + 48 + 48 + 6 = 106.
    /// </summary>
    int GetStatusEffectViewSize()
    {
        int viewSize = (int)_statusEffectsTable.padding.y;
        foreach (var selectedItem in _statusEffectItems)
        {
            if (selectedItem.gameObject.activeSelf)
            {
                viewSize += selectedItem.GetSize() + ((int)_statusEffectsTable.padding.y * 2);
            }
        }
        return viewSize + 6;
    }
    #endregion
}
