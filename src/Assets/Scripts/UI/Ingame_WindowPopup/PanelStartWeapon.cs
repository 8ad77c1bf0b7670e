/*
 * Shows a closable panel that offers starting weapons. A fixed table of seven weapon types is
 * built once in _Awake. Each time the panel opens, the table is filtered, ordered and copied onto
 * the available StartWeaponView slots. OnOpen hides any tooltip, and OnClose shows a tooltip whose
 * click reopens this panel, so the panel and the tooltip alternate. Clicking a slot maps its item
 * code back to the table and asks the socket to change the starting weapon.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BlackSurvival.Model;

public class PanelStartWeapon : Ingame_Panel<PanelStartWeapon>
{
	/// <summary>
	/// One table row: the item code given to a view, the weapon type sent through the socket, and
	/// the rank used for ordering.
	/// </summary>
	private class StartWeapon: IComparable<PanelStartWeapon.StartWeapon>
	{
		public int itemCode;
		public AcE_WEAPON_TYPE weaponType;
		public int sortingOrder;
		/// <summary>
		/// Puts the higher sortingOrder first: comparing BOW (7) with GUN (6) returns -1, so BOW
		/// comes before GUN. It never returns 0.
		/// </summary>
		public int CompareTo(PanelStartWeapon.StartWeapon a)
		{
			if (this.sortingOrder > a.sortingOrder)
			{
				return -1;
			}
			return 1;
		}
	}

    public List<StartWeaponView> weaponItemViews;

    private List<PanelStartWeapon.StartWeapon> weapons;

    /// <summary>
    /// Each entry has its own weapon type and item code, and SortWeapons and OnClickStartWeapon
    /// look entries up by either one.
    /// </summary>
    protected override void _Awake()
    {
        SetOption(Options.Closable);
        weapons = new List<StartWeapon>();
        this.weapons.Add(new StartWeapon() { itemCode = 11000, weaponType = AcE_WEAPON_TYPE.PUNCH, sortingOrder = 1 });
        this.weapons.Add(new StartWeapon() { itemCode = 12000, weaponType = AcE_WEAPON_TYPE.BLUNT, sortingOrder = 2 });
        this.weapons.Add(new StartWeapon() { itemCode = 13000, weaponType = AcE_WEAPON_TYPE.BLADE, sortingOrder = 3 });
        this.weapons.Add(new StartWeapon() { itemCode = 14000, weaponType = AcE_WEAPON_TYPE.STAB, sortingOrder = 4 });
        this.weapons.Add(new StartWeapon() { itemCode = 16000, weaponType = AcE_WEAPON_TYPE.THROW, sortingOrder = 5 });
        this.weapons.Add(new StartWeapon() { itemCode = 18000, weaponType = AcE_WEAPON_TYPE.GUN, sortingOrder = 6 });
        this.weapons.Add(new StartWeapon() { itemCode = 17000, weaponType = AcE_WEAPON_TYPE.BOW, sortingOrder = 7 });
    }
    protected override void OnOpen()
    {
        IngameUIManager.inst.HideTooltip();
        // The type returned here is left out of the offered slots.
        SortWeapons(Ingame.inst.player.GetEquipFamiliarity());
    }
    protected override void OnClose()
    {
        ShowToolTip(Ingame.inst.player.GetEquipedFieldItem(ItemType.WEAPON), Ingame.inst.player.fieldCharacter.GetTopFamiliarityType());
    }
    private void SortWeapons(AcE_WEAPON_TYPE currentWeapon)
    {
        // With PUNCH excluded, the six remaining entries sort to BOW, GUN, THROW, STAB, BLADE,
        // BLUNT. With only five views, BLUNT gets no slot.
        List<StartWeapon> list = new List<StartWeapon>();
        for (int i = 0; i < this.weapons.Count; i++)
        {
            if (this.weapons[i].weaponType != currentWeapon)
            {
                list.Add(this.weapons[i]);
            }
        }
        list.Sort(delegate (StartWeapon a, StartWeapon b)
        {
            return a.CompareTo(b);
        });
        this.weaponItemViews.Sort(delegate (StartWeaponView a, StartWeaponView b)
        {
            return a.CompareTo(b);
        });
        // Removes highlights and empties dirty views before refilling, so views at index num and
        // beyond do not keep a weapon from an earlier opening.
        Clear();
        int num = Math.Min(this.weaponItemViews.Count, list.Count);
        for (int j = 0; j < num; j++)
        {
            StartWeapon startWeapon = list[j];
            this.weaponItemViews[j].SetItem((int)startWeapon.itemCode, GameDB.item.GetItemName(startWeapon.itemCode), GameDB.item.GetIconTexture(startWeapon.itemCode));
            // A familiarity of 49 or below grays the slot out, while 50 shows it normally.
            this.weaponItemViews[j].SetGrayScale(Ingame.inst.player.GetFamiliarity(startWeapon.weaponType) <= 49f);
        }
        using (List<StartWeapon>.Enumerator enumerator = this.weapons.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                PanelStartWeapon.StartWeapon weapon = enumerator.Current;
                VeteranGrade veteranGradeByWeaponType = (VeteranGrade)Ingame.inst.player.fieldCharacter.GetVeteranGradeByWeaponType(weapon.weaponType);
                // Only grades above 3 highlight. The match goes through item codes because sorting
                // reordered the views, and a type that no view holds is skipped.
                if (3 < (int)veteranGradeByWeaponType)
                {
                    int itemCode = this.weapons.Find((StartWeapon x) => x.weaponType == weapon.weaponType).itemCode;
                    if (this.weaponItemViews.Exists((StartWeaponView x) => x.GetItemCode() == itemCode))
                    {
                        this.weaponItemViews.Find((StartWeaponView x) => x.GetItemCode() == itemCode).SetActiveHighlight(true);
                    }
                }
            }
        }
    }
    private void Clear()
    {
        for (int i = 0; i < this.weaponItemViews.Count; i++)
        {
            this.weaponItemViews[i].SetActiveHighlight(false);
            if (this.weaponItemViews[i].IsDirty())
            {
                this.weaponItemViews[i].Clear();
            }
        }
    }
    public void OnClickStartWeapon(StartWeaponView view)
    {
        if (view == null)
        {
            AcLogger.LogError("[PanelStartWeapon.OnClickStartWeapon] view is null");
            return;
        }
        int itemCode = view.GetItemCode();
        // An item code that is not in the table stops here with an error.
        PanelStartWeapon.StartWeapon startWeapon = this.weapons.Find((StartWeapon x) => x.itemCode == view.GetItemCode());
        if (startWeapon == null)
        {
            AcLogger.LogError("[PanelStartWeapon.OnClickStartWeapon] selectedWeapon is null");
            return;
        }
        // If the item is already in the inventory or equipped, an action log message is shown and
        // the panel closes without a socket request.
        if (Ingame.inst.player.inventory.HaveItem(startWeapon.itemCode) || Ingame.inst.player.equipments.IsEquip(startWeapon.itemCode))
        {
            Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, LocalizationDB.Dynamic("이미 시작 아이템을 지급 받았어"), null);
            MonoBehaviourInstance<Ingame_MainCollider>.Instance.Close();
            return;
        }
        AcLogger.DebugHighlight("[PanelStartWeapon.OnClickStartWeapon] selectedWeapon = {0}  / WeaponType = {1}", new object[]
        {
            ((AcE_Item)itemCode).ToString(),
            startWeapon.weaponType.ToString()
        });
        // The sound and the close happen only when this callback runs.
        Ingame_Socket.Instance.ChangeStartWeapon(startWeapon.weaponType, delegate
        {
            AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.ITEM_EQUIP);
            MonoBehaviourInstance<Ingame_MainCollider>.Instance.Close();
        });
    }
    public void ShowToolTip(FieldItem equipWeapon, AcE_WEAPON_TYPE TopFamiliarity)
    {
        string text = string.Empty;
        // With nothing equipped, the tooltip holds only the recommendation for the top familiarity
        // type.
        if (equipWeapon == null)
        {
            text = Korean.ReplaceJosa(LocalizationDB.StringFormat("시작아이템 추천", new object[]
            {
                TopFamiliarity.GetName()
            }));
        }
        else
        {
            text = Korean.ReplaceJosa(LocalizationDB.StringFormat("시작아이템 지급", new object[]
            {
                GameDB.item.GetItemName(equipWeapon.ItemData.code)
            }));
            // With a weapon equipped, the recommendation line is added only when the weapon's type
            // differs from the top familiarity type.
            if (equipWeapon.ItemData.weaponType != TopFamiliarity)
            {
                text += "\n";
                text += Korean.ReplaceJosa(LocalizationDB.StringFormat("시작아이템 추천", new object[]
                {
                    TopFamiliarity.GetName()
                }));
            }
        }
        // Clicking the tooltip reopens this panel, which in turn hides the tooltip in OnOpen.
        IngameUIManager.inst.ShowTooltip(text, new Vector2(-286.7f, -107.9f), 60f, PanelTooltip.ArrowDirection.BOTTOM_LEFT, delegate
        {
            Ingame_Panel<PanelStartWeapon>.inst.openPopup();
        });
    }
}
