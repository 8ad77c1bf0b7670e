/*
 * Starting-weapon choice panel. When it opens, it scans weapon types 1 to 7, skipping BLADE_STAB,
 * and keeps the two with the highest player familiarity. It fills a recommendation slot for each
 * from a fixed item per type, and drops the second slot when its familiarity is below 81. Every
 * choice, including closing without one, is sent through TakeStartEquip, and isOpen limits this to
 * one send per opening.
 */
using BlackSurvival.Model;
using UnityEngine;

public class Ingame_StartEquip : Ingame_Panel<Ingame_StartEquip> // 시작장비 패널
{
    /// <summary>
    /// These are not reset in OnOpen; if no familiarity is above zero, they keep their earlier
    /// values.
    /// </summary>
    private AcE_WEAPON_TYPE firstWeapon;
    private AcE_WEAPON_TYPE secondWeapon;

    private bool isSelected = false;
    /// <summary>
    /// Set in OnOpen and cleared by the first Select, so the OnClickNon that OnClosed runs after a
    /// pick sends nothing.
    /// </summary>
    private bool isOpen = false;

    public void OnClickFirst(GameObject obj)
    {       
        Select(firstWeapon);

    }

    public void OnClickSecond()
    {
        Select(secondWeapon);
    }

    public void OnClickNon()
    {
        Select(AcE_WEAPON_TYPE.NONE);
    }

    private void Select(AcE_WEAPON_TYPE weaponType)
    {
        if(isOpen == true)
        {
            isOpen = false;
            Ingame_Socket.Instance.TakeStartEquip(weaponType);
            close();
        }
    }


    protected override void _Awake()
    {
        SetOption(Options.Closable);
    }

    private void SetRecommendUI(GameObject selecter, AcE_WEAPON_TYPE weaponType, float familiarity, string textFormet)
    {
        ItemData itemData;
        // Each weapon type maps to a fixed item entry. Any other type logs an error and returns,
        // which leaves the slot's labels and icon untouched.
        switch(weaponType)
        {
            case AcE_WEAPON_TYPE.BLADE:
                itemData = GameDB.item.Find(8326);
                break;
            case AcE_WEAPON_TYPE.BOW:
                itemData = GameDB.item.Find(8323);
                break;
            case AcE_WEAPON_TYPE.BLUNT:
                itemData = GameDB.item.Find(8325);
                break;
            case AcE_WEAPON_TYPE.GUN:
                itemData = GameDB.item.Find(8324);
                break;
            case AcE_WEAPON_TYPE.STAB:
                itemData = GameDB.item.Find(8327);
                break;
            case AcE_WEAPON_TYPE.PUNCH:
                itemData = GameDB.item.Find(8321);
                break;
            case AcE_WEAPON_TYPE.THROW:
                itemData = GameDB.item.Find(8322);
                break;

            default:
                AcLogger.LogError("[Ingame_StartEquip] WeaponType Error ");
                return;
        }

        // The format receives the weapon name as {0} and the familiarity as {1}.
        var title = string.Format(textFormet, WeaponTypeExtension.GetName(weaponType), familiarity);
        // Item name, then a new line, then the weapon name and the item's base offence.
        var content = string.Format("{0}\n{1} {2}", itemData.GetItemName(), WeaponTypeExtension.GetName(weaponType), itemData.baseOffence);
        AcGameObject.FindComponent<UILabel>(selecter.transform, "Spr_Recommend/Label_Recommend").text = title;
        AcGameObject.FindComponent<UILabel>(selecter.transform, "Label_ItemText").text = content;

        // The icon goes on the first UITexture found under the slot.
        var tex = selecter.GetComponentInChildren<UITexture>();
        tex.mainTexture = itemData.GetIconTexture();
    }

    protected override void OnOpen()
    {
        isOpen = true;
        var select1 = AcGameObject.FindComponent<Transform>(transform, "SelectUI/Select_1").gameObject;
        var select2 = AcGameObject.FindComponent<Transform>(transform, "SelectUI/Select_2").gameObject;
        var selectNon = AcGameObject.FindComponent<Transform>(transform, "SelectUI/Select_Non").gameObject;

        float familiarity0 = 0;
        float familiarity1 = 0;

        // 추천 무기들 찾기
        for (int i = 1; i < 8; i++)
        {
            AcE_WEAPON_TYPE weaponType = (AcE_WEAPON_TYPE)i;
            if(weaponType == AcE_WEAPON_TYPE.BLADE_STAB)
            {
                continue;
            }
            float tempFamilFariarity = Ingame.inst.player.GetFamiliarity(weaponType);

            // Strict comparisons keep the earlier type on ties. Trace: BLADE 50 becomes first. BOW
            // 90 then makes first BOW and second BLADE. BLUNT 70 then replaces second, giving BOW
            // 90 and BLUNT 70.
            if(familiarity0 < tempFamilFariarity)
            {
                familiarity1 = familiarity0;
                secondWeapon = firstWeapon;
                familiarity0 = tempFamilFariarity;
                firstWeapon = weaponType;
            }
            else if(familiarity1 < tempFamilFariarity)
            {
                familiarity1 = tempFamilFariarity;
                secondWeapon = weaponType;
            }
        }

        // A runner-up below 81 is dropped; for example, 70 sets secondWeapon to NONE and hides the
        // second slot.
        if(familiarity1 < 81)
        {
            secondWeapon = AcE_WEAPON_TYPE.NONE;
        }

        SetRecommendUI(select1, firstWeapon, familiarity0, LocalizationDB.Dynamic("{0} 숙련도 [dd5817]{1} 최선의 선택![-]"));  
        if(secondWeapon != AcE_WEAPON_TYPE.NONE)
        {                             
            SetRecommendUI(select2, secondWeapon, familiarity1, LocalizationDB.Dynamic("{0} 숙련도 [cc9e00]{1} 나쁘지 않아요.[-]"));
        }
        else
        {            
            select2.SetActive(false);
            // With one recommendation, the first slot moves 105 to the right and the no-weapon
            // button is placed 210 to the right of it.
            select1.transform.localPosition = new Vector3(select1.transform.localPosition.x + 105, select1.transform.localPosition.y, select1.transform.localPosition.z);
            selectNon.transform.localPosition = new Vector3(select1.transform.localPosition.x + 170 + 40, select1.transform.localPosition.y, select1.transform.localPosition.z);
        }
    }

    protected override void OnClosed()
    {
        // Closing without a pick sends NONE; after a pick, isOpen is false and nothing is sent.
        OnClickNon();
    }

}
