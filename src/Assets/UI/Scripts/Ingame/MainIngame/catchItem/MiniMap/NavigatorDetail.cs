/*
 * Fills a navigator detail panel: up to two map buttons and a third description line.
 * SetMapButtons lays out the buttons and then configures each through SetMapButton. SetMapButton
 * hides NONE fields, greys out restricted ones, marks warning fields and labels the button by
 * whether the player is on that field. SetDesc3 writes text by NavigatorType.
 */
using UnityEngine;
using BlackSurvival.Model;

public class NavigatorDetail : MonoBehaviour
{
    public NavigatorType naviType;

    public UILabel desc1;
    public UILabel desc2;
    public UILabel desc3;

    public UITexture targetItemTexture;

    public UILabel mapName1;
    public UILabel mapName2;
    public UILabel itemName1;
    public UILabel itemName2;

    public UISprite btn1_Sprtie;
    public UISprite btn2_Sprite;

    public GameObject btn1;
    public GameObject btn2;

    public UILabel btn1_text;
    public UILabel btn2_text;

    public GameObject btn1_WarningMap;
    public GameObject btn2_WarningMap;

    public UISprite btn1_Bg;
    public UISprite btn1_WarningBg;

    public Transform btn1_IconWarningMap;
    public Transform btn2_IconWarningMap;

    public void SetMapButtons(FieldType fieldType1, FieldType fieldType2)
    {
        // One field gives a single centred 351-wide button. Two fields give 174-wide buttons at x
        // ±88, spanning -175..-1 and 1..175, which is about the same total width.
        if(fieldType2 == FieldType.NONE)
        {
            btn1.transform.localPosition = new Vector2(0f, -118.6f);
            btn1_Bg.SetDimensions(351, 88);
            btn1_WarningBg.SetDimensions(351, 88);
        }
        else
        {
            btn1.transform.localPosition = new Vector2(-88f, -118.6f);
            btn2.transform.localPosition = new Vector2(88f, -118.6f);
            btn1_Bg.SetDimensions(174, 88);
            btn1_WarningBg.SetDimensions(174, 88);
        }
        SetMapButton(fieldType1, btn1, btn1_Sprtie, mapName1, btn1_text, btn1_WarningMap, btn1_IconWarningMap);
        // A NONE second field hides btn2 here, which completes the single-button layout.
        SetMapButton(fieldType2, btn2, btn2_Sprite, mapName2, btn2_text, btn2_WarningMap, btn2_IconWarningMap);
    }

    private void SetMapButton(FieldType fieldType, GameObject btn, UISprite sprtieBtn, UILabel mapName, UILabel btnDesc, GameObject warningMap, Transform iconWarningMap)
    {
        if (fieldType == FieldType.NONE)
        {
            btn.SetActive(false);
            return;
        }

        btn.SetActive(true);
        mapName.text = GameDB.fieldType.GetFieldName((int)fieldType);
        // Restricted takes precedence, so a restricted field never shows the warning marker.
        if (Ingame.inst.game.IsRestrictedField((int)fieldType))
        {
            sprtieBtn.GrayScale(true);
            warningMap.SetActive(false);
        }
        else
        {
            sprtieBtn.GrayScale(false);
            if (Ingame.inst.game.IsWarningField((int)fieldType))
            {
                // Switched to free resizing before the warning icon is positioned 14 units from
                // the map label.
                if(mapName.overflowMethod != UILabel.Overflow.ResizeFreely)
                {
                    mapName.overflowMethod = UILabel.Overflow.ResizeFreely;
                }
                warningMap.SetActive(true);
                iconWarningMap.localPosition = StringUtil.GetAddPositionXByLastWorldPostionOfFrontUILabelInPivotCenter(mapName.transform, true, 14f);
            }
            else
            {
                warningMap.SetActive(false);
            }
        }

        // The button reads as a search action on the player's current field and as a move action
        // elsewhere.
        if (Ingame.inst.player.currentFieldType == (int)fieldType)
        {
            btnDesc.text = LocalizationDB.Dynamic("탐색");
        }
        else
        {
            btnDesc.text = LocalizationDB.Dynamic("이동");
        }
    }

    /// <summary>
    /// ProduceImmediately shows an experience line, plus the weapon type and mastery points for
    /// weapons. EquipImmediately shows the currently equipped item of the same type, or a none
    /// message split by weapon or armor. Any other type leaves desc3 unchanged.
    /// </summary>
    public void SetDesc3(NavigatorType type, ItemData targetItem)
    {
        switch (type)
        {
            case NavigatorType.ProduceImmediately:
                if (targetItem.itemType == ItemType.WEAPON)
                {
                    desc3.text = LocalizationDB.StringFormat("경험치 +2\\n{0} 숙련도+{1}", targetItem.weaponType.GetName(), targetItem.GetItemMakeMasteryPoint());
                }
                else
                {
                    desc3.text = LocalizationDB.Dynamic("경험치 +2");
                }
                break;
            case NavigatorType.EquipImmediately:
                var fieldItem = Ingame.inst.player.GetEquipedFieldItem(targetItem.itemType);
                if (fieldItem == null)
                {
                    if (targetItem.itemType == ItemType.WEAPON)
                    {
                        desc3.text = LocalizationDB.Dynamic("현재 장착 무기 없음");
                    }
                    else
                    {
                        desc3.text = LocalizationDB.Dynamic("현재 장착 방어구 없음");
                    }
                }
                else
                {
                    if (targetItem.itemType == ItemType.WEAPON)
                    {
                        // {0} is the item name and {1} the grade colour, wrapped in NGUI
                        // [colour]...[-] markup. {2} adds the item type name in the other
                        // branches.
                        desc3.text = LocalizationDB.StringFormat("현재 무기:\\n[{1}]{0}[-]", fieldItem.ItemData.GetItemName(), fieldItem.ItemData.GetGradeColor(false));
                    }else if(targetItem.itemType == ItemType.CHEST_PROTECTOR || targetItem.itemType == ItemType.TRINKET)
                    {
                        desc3.text = LocalizationDB.StringFormat("현재 {2}:\\n[{1}]{0}[-]", fieldItem.ItemData.GetItemName(), fieldItem.ItemData.GetGradeColor(false), fieldItem.ItemData.GetItemTypeName());
                    }
                    else
                    {
                        desc3.text = LocalizationDB.StringFormat("현재 {2} 방어구:\\n[{1}]{0}[-]", fieldItem.ItemData.GetItemName(), fieldItem.ItemData.GetGradeColor(false), fieldItem.ItemData.GetItemTypeName());
                    }
                }
                
                break;
        }
    }
}
