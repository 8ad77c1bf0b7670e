/*
 * Fills in the in-game character sheet and keeps it current: name, level, attack, defence, stance,
 * per-weapon mastery grades, the equipped weapon's mastery rank and progress, six equipment slots,
 * perks and an animated character skin. _Awake resolves every child widget once and maps slot
 * numbers 1 to 6 to item types. OnOpen reads the player's current state and subscribes to the game
 * events that push later changes, and OnClose removes those handlers. The familiarity handler
 * instead stays registered from _Awake until _OnDestroy. Slot buttons pass their
 * ButtonProperty.optionNumber on to unequip requests or to the item popup.
 */
using DG.Tweening;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using BlackSurvival.Model;

public class Ingame_CharInfo : Ingame_Panel<Ingame_CharInfo>
{
    SkinRenderer FullCharacter;

    UILabel NickName;
    UILabel Level;
    UILabel AttackValue;
    UILabel DefenseValue;
    UILabel Stance;
    UISprite StanceIcon;

    /// <summary>
    /// Seven labels each, indexed 0 to 6 in the weapon order that SetCharInfo fills: punch, throw,
    /// blunt, bow, blade, gun, stab.
    /// </summary>
    UILabel[] arrLabel_FamiliarityType;
    UILabel[] arrLabel_FamiliarityValue;

    /// <summary>
    /// Set once the skin has been applied. Nothing here clears it, so later skin ids are ignored
    /// for the life of the panel.
    /// </summary>
    bool isInitSkin = false;

    public Ingame_CharInfo_Stat stat;

    /// <summary>
    /// Holds exactly the six slot types added in _Awake. Looking up any other type throws
    /// KeyNotFoundException.
    /// </summary>
    Dictionary<ItemType, CharInfoEquipItem> Equipitems;

    public int nCharClass = 0;
    public int nCharGrade = 0;


    int LoadedCount = 0;

    FieldCharacter SavedCharacterInfo;
    Equipments SavedEquipInfo;

    GameObject mastery;
    UILabel veteran;
    UISprite sprFamiliarityType;

    GameObject tooltipVeteran;

    MasteryUI currnetMastery;
    UILabel lbCurrentMasteryOption;
    MasteryUI nextMastery;
    UILabel lbNextMasteryOption;
    UIProgressBar masteryExpProgress;

    UILabel labelTitle;
    Transform info;

    public ArchTweenButton giveupButton;
    public GameObject blockTooltipButton;
    private Ingame_CharInfo_Research research;

    /// <summary>
    /// Runs once per panel instance. Lookups use fixed child paths, so renaming a child in the
    /// prefab breaks them with a null reference.
    /// </summary>
    protected override void _Awake()
    {
        SetOption(Options.Closable);

        labelTitle = AcGameObject.FindComponent<UILabel>(this.transform, "Label_Title");

        FullCharacter = AcGameObject.FindComponent<SkinRenderer>(this.transform, "SkinRenderer");

        info = AcGameObject.FindComponent<Transform>(this.transform, "Info");
        NickName = info.transform.Find("Spr_NameBox/Label_UserName").GetComponent<UILabel>();
        Level = info.transform.Find("Spr_NameBox/Label_UserLevel").GetComponent<UILabel>();

        AttackValue = info.transform.Find("StatusInfo/Label_ValueAtk").GetComponent<UILabel>();
        DefenseValue = info.transform.Find("StatusInfo/Label_ValueDfn").GetComponent<UILabel>();

        Stance = info.transform.Find("StatusInfo/Label_ValueStance").GetComponent<UILabel>();
        StanceIcon = info.transform.Find("StatusInfo/Spr_IconStance").GetComponent<UISprite>();

        mastery = info.Find("SkillInfo/Tooltip_Veteran/Mastery").gameObject;

        veteran = info.Find("SkillInfo/Obj_Familiarity/Label_Veteran").GetComponent<UILabel>();
        sprFamiliarityType = info.Find("SkillInfo/Obj_Familiarity/Spr_FamiliarityType").GetComponent<UISprite>();

        tooltipVeteran = info.Find("SkillInfo/Tooltip_Veteran").gameObject;
        currnetMastery = info.Find("SkillInfo/Obj_MasteryRank/Spr_CurrentRank/Obj_RankMark").GetComponent<MasteryUI>();
        lbCurrentMasteryOption = info.Find("SkillInfo/Obj_MasteryRank/Spr_CurrentRank/Pn_Scroll/Label_Effect").GetComponent<UILabel>();
        nextMastery = info.Find("SkillInfo/Obj_MasteryRank/Spr_NextRank/Obj_RankMark").GetComponent<MasteryUI>();
        lbNextMasteryOption = info.Find("SkillInfo/Obj_MasteryRank/Spr_NextRank/Pn_Scroll/Label_Effect").GetComponent<UILabel>();
        
        masteryExpProgress = info.Find("SkillInfo/Obj_Familiarity/Obj_ExpProgress").GetComponent<UIProgressBar>();


        // Slot order here must match the WeaponType_GameObject_Index values, because
        // SetColorEquipedFamiliarityText picks the label to highlight by that index.
        arrLabel_FamiliarityValue = new UILabel[7];
        arrLabel_FamiliarityValue[0] = mastery.transform.Find("Label_TypeStat_01").GetComponent<UILabel>();
        arrLabel_FamiliarityValue[1] = mastery.transform.Find("Label_TypeStat_02").GetComponent<UILabel>();
        arrLabel_FamiliarityValue[2] = mastery.transform.Find("Label_TypeStat_03").GetComponent<UILabel>();
        arrLabel_FamiliarityValue[3] = mastery.transform.Find("Label_TypeStat_04").GetComponent<UILabel>();
        arrLabel_FamiliarityValue[4] = mastery.transform.Find("Label_TypeStat_05").GetComponent<UILabel>();
        arrLabel_FamiliarityValue[5] = mastery.transform.Find("Label_TypeStat_06").GetComponent<UILabel>();
        arrLabel_FamiliarityValue[6] = mastery.transform.Find("Label_TypeStat_07").GetComponent<UILabel>();

        arrLabel_FamiliarityType = new UILabel[7];
        arrLabel_FamiliarityType[0] = mastery.transform.Find("Label_Type_01").GetComponent<UILabel>();
        arrLabel_FamiliarityType[1] = mastery.transform.Find("Label_Type_02").GetComponent<UILabel>();
        arrLabel_FamiliarityType[2] = mastery.transform.Find("Label_Type_03").GetComponent<UILabel>();
        arrLabel_FamiliarityType[3] = mastery.transform.Find("Label_Type_04").GetComponent<UILabel>();
        arrLabel_FamiliarityType[4] = mastery.transform.Find("Label_Type_05").GetComponent<UILabel>();
        arrLabel_FamiliarityType[5] = mastery.transform.Find("Label_Type_06").GetComponent<UILabel>();
        arrLabel_FamiliarityType[6] = mastery.transform.Find("Label_Type_07").GetComponent<UILabel>();

        stat = AcGameObject.FindComponent<Ingame_CharInfo_Stat>(this.transform, "Info/AbilityInfo");


        Equipitems = new Dictionary<global::BlackSurvival.Model.ItemType, CharInfoEquipItem>();
        // Equip_1 to Equip_6 follow the same order as the optionNumber cases in ReleaseItem and
        // OnClickEquipedItem.
        Equipitems.Add(ItemType.WEAPON, AcGameObject.FindComponent<CharInfoEquipItem>(this.transform, "Info/Equip_1"));
        Equipitems.Add(ItemType.ARM_PROTECTOR, AcGameObject.FindComponent<CharInfoEquipItem>(this.transform, "Info/Equip_2"));
        Equipitems.Add(ItemType.TRINKET, AcGameObject.FindComponent<CharInfoEquipItem>(this.transform, "Info/Equip_3"));
        Equipitems.Add(ItemType.HEAD_PROTECTOR, AcGameObject.FindComponent<CharInfoEquipItem>(this.transform, "Info/Equip_4"));
        Equipitems.Add(ItemType.CHEST_PROTECTOR, AcGameObject.FindComponent<CharInfoEquipItem>(this.transform, "Info/Equip_5"));
        Equipitems.Add(ItemType.LEG_PROTECTOR, AcGameObject.FindComponent<CharInfoEquipItem>(this.transform, "Info/Equip_6"));

        research = GetComponentInChildren<Ingame_CharInfo_Research>();

        // Subscribed here rather than in OnOpen, so familiarity changes reach the panel even while
        // it is closed. _OnDestroy removes it.
        Ingame.inst.eventManager.OnUpdateEquipFamiliarity += OnFamiliarityUpdated;

        // In team mode the give-up button is disabled and the blocking object is shown.
        // OnClickGiveUp checks the mode again as well.
        bool chk = Ingame.inst.game.PlayMode.IsTeamMode();
        giveupButton.isEnable(!chk);
        blockTooltipButton.SetActive(chk);
    }

    protected override void _OnDestroy()
    {
        // Ingame.inst may already be gone at teardown, in which case unsubscribing is skipped.
        if (Ingame.inst != null)
        {
            Ingame.inst.eventManager.OnUpdateEquipFamiliarity -= OnFamiliarityUpdated;
        }
    }

    /// <summary>
    /// Each call adds the handlers again, so OnOpen and OnClose must stay paired to keep every
    /// handler registered only once.
    /// </summary>
    protected override void OnOpen()
    {
        Ingame.inst.eventManager.OnEquipmentsUpdated += OnEquipmentsUpdated;
        Ingame.inst.eventManager.OnUpdateCharacterLevelAndExp += OnUpdateCharacterLevel;
        Ingame.inst.eventManager.OnUpdateCharacterOffenceAndDeffence += OnUpdateCharacterOffenceAndDeffence;

        Ingame.inst.eventManager.OnUpdateHealthStatus += SetStatus;
        Ingame.inst.eventManager.OnAnimationUpdate += PlayMotion;
        Ingame.inst.eventManager.OnAnimationSetTrigger += PlayTrigger;

        // Character data is applied before the equipment, and SetVeteran runs last, once the
        // player's equipped familiarity is known.
        SetCharInfo(Ingame.inst.player.fieldCharacter);
        EquipItemUpdate(Ingame.inst.player.equipments, true);

        labelTitle.text = LocalizationDB.Dynamic("내 상태를 살펴볼까");

        SetVeteran(Ingame.inst.player.GetEquipFamiliarity());

        // Reopening always starts with the mastery tooltip hidden.
        if( tooltipVeteran.activeSelf)
        {
            tooltipVeteran.SetActive(false);
        }
    }

    protected override void OnClose()
    {
        if (Ingame.inst != null)
        {
            Ingame.inst.eventManager.OnEquipmentsUpdated -= OnEquipmentsUpdated;
            Ingame.inst.eventManager.OnUpdateCharacterLevelAndExp -= OnUpdateCharacterLevel;
            Ingame.inst.eventManager.OnUpdateCharacterOffenceAndDeffence -= OnUpdateCharacterOffenceAndDeffence;

            Ingame.inst.eventManager.OnAnimationUpdate -= PlayMotion;
            Ingame.inst.eventManager.OnUpdateHealthStatus -= SetStatus;
            Ingame.inst.eventManager.OnAnimationSetTrigger -= PlayTrigger;


        }

        if (tooltipVeteran.activeSelf)
        {
            tooltipVeteran.SetActive(false);
        }
    }

    private void Unload()
    {
        foreach (var Item in Equipitems)
        {
            Item.Value.UnloadAllAssets();
        }
    }

    /// <summary>
    /// The first back press only hides an open mastery tooltip. A second press closes the panel.
    /// </summary>
    public void OnClickBackKey()
    {
        if( tooltipVeteran.activeSelf )
        {
            tooltipVeteran.SetActive(false);
            return;
        }

        close();
    }


    public void OnEquipmentsUpdated(Equipments equipments)
    {
        AcLogger.LogTrace("Ingame_CharInfo", "OnEquipmentsUpdated", "");

        // A null equipment set is read as "nothing equipped". Every slot that shows an item is
        // blanked, and the colours and mastery are left unchanged.
        if (equipments == null)
        {
            ClearEquipments();
            return;
        }
        
        EquipItemUpdate(equipments, true);

        SetColorEquipedFamiliarityText();
        SetVeteran(Ingame.inst.player.GetEquipFamiliarity());
    }


    public void OnClickReleaseItem(ButtonProperty property)
    {
        ReleaseItem(property.optionNumber);
    }

    /// <summary>
    /// Numbers 1 to 6 map to slot types. Any other value leaves NONE and the method returns.
    /// </summary>
    public void ReleaseItem(int select)
    {
        string itemCode = string.Empty;
        ItemType type = ItemType.NONE;

        AcLogger.Debug("[OnClickReleaseItem] :: " + select);
        switch ( select )
        {
            case 1:
                {
                    type = ItemType.WEAPON;
                } break;
            case 2:
                {
                    type = ItemType.ARM_PROTECTOR;
                } break;
            case 3:
                {
                    type = ItemType.TRINKET;
                } break;
            case 4:
                {
                    type = ItemType.HEAD_PROTECTOR;
                } break;
            case 5:
                {
                    type = ItemType.CHEST_PROTECTOR;
                } break;
            case 6:
                {
                    type = ItemType.LEG_PROTECTOR;
                } break;
        }

        if (type == ItemType.NONE) return;

        FieldItem equipment = Ingame.inst.player.GetEquipedFieldItem(type);
        itemCode = equipment != null ? equipment.fieldItemCode : string.Empty;

        // With no item code, the request goes straight to the scenario player when no socket
        // instance exists, and then the panel closes. The cast throws InvalidCastException if the
        // player is not a ScenarioPlayerContext.
        if (string.IsNullOrEmpty(itemCode))
        {
            if(Ingame_Socket.Instance == null)
            {
                ((ScenarioPlayerContext)Ingame.inst.player).UnEquipItem(type);
                close();
            }
            return;
        }
        else
        {
            // With an item code, the unequip request is sent through the socket. The panel
            // refreshes later through OnEquipmentsUpdated.
            Ingame_Socket.Instance.UnEquipMyItem(itemCode);
        }

    }

    public void OnFamiliarityUpdated(AcE_WEAPON_TYPE weaponType, float value)
    {
        // Only a change to the familiarity type currently equipped refreshes the mastery block.
        // The value argument is not used.
        if( weaponType == Ingame.inst.player.GetEquipFamiliarity() )
        {
            SetVeteran(Ingame.inst.player.GetEquipFamiliarity());
        }
    }

    public void OnUpdateCharacterOffenceAndDeffence(float offence, float deffence)
    {
        SetAtkValue(offence);
        SetDfnValue(deffence);
    }

    public void OnUpdateCharacterLevel(int level, float exp, bool isLevelUp)
    {
        SetCharacterLevel(level);
    }

    public void Vibration(string desc)
    {
        // Only while active: it replaces the title with the message wrapped in an inline colour
        // tag and shakes the panel for 0.5 seconds with strength 5. The next OnOpen restores the
        // title.
        if (this.gameObject.activeSelf)
        {
            labelTitle.text = string.Format("[FF0000]{0}[-]", desc);
            transform.DOShakePosition(0.5f, 5);
        }
    }


    public void SetCharInfo(FieldCharacter _Character)
    {
        // Stats are cleared before the null check, so a null character empties the stat block and
        // leaves every other widget as it was.
        this.stat.Reset();
        if (_Character == null) // 아무것도 안변하게..
            return;

        SetAtkValue(_Character.characterAbility.offence);
        SetDfnValue(_Character.characterAbility.defence);


        SetCharacterLevel(_Character.characterAbility.level);
        NickName.text = _Character.userNickname;
        SetStance(_Character.characterStance);

        // Each label shows the name of the mastery grade found for that weapon's familiarity
        // value.
        arrLabel_FamiliarityValue[0].text = GameDB.battle.GetMasteryRankDataByWeaponType(AcE_WEAPON_TYPE.PUNCH,  _Character.GetFamiliarity(AcE_WEAPON_TYPE.PUNCH)   ).grade.GetName();
        arrLabel_FamiliarityValue[1].text = GameDB.battle.GetMasteryRankDataByWeaponType(AcE_WEAPON_TYPE.THROW,  _Character.GetFamiliarity(AcE_WEAPON_TYPE.THROW)   ).grade.GetName();
        arrLabel_FamiliarityValue[2].text = GameDB.battle.GetMasteryRankDataByWeaponType(AcE_WEAPON_TYPE.BLUNT,  _Character.GetFamiliarity(AcE_WEAPON_TYPE.BLUNT)   ).grade.GetName();
        arrLabel_FamiliarityValue[3].text = GameDB.battle.GetMasteryRankDataByWeaponType(AcE_WEAPON_TYPE.BOW,    _Character.GetFamiliarity(AcE_WEAPON_TYPE.BOW)     ).grade.GetName();
        arrLabel_FamiliarityValue[4].text = GameDB.battle.GetMasteryRankDataByWeaponType(AcE_WEAPON_TYPE.BLADE,  _Character.GetFamiliarity(AcE_WEAPON_TYPE.BLADE)   ).grade.GetName();
        arrLabel_FamiliarityValue[5].text = GameDB.battle.GetMasteryRankDataByWeaponType(AcE_WEAPON_TYPE.GUN,    _Character.GetFamiliarity(AcE_WEAPON_TYPE.GUN)     ).grade.GetName();
        arrLabel_FamiliarityValue[6].text = GameDB.battle.GetMasteryRankDataByWeaponType(AcE_WEAPON_TYPE.STAB,   _Character.GetFamiliarity(AcE_WEAPON_TYPE.STAB)    ).grade.GetName();


        nCharClass = _Character.characterClass;
        nCharGrade = (int)_Character.characterGrade;

        SetupFullCharacterTexture(_Character.activeCharacterSkinType, _Character.activeLive2D);
        SetColorEquipedFamiliarityText();

        SetStatus(_Character.characterHealthStatus);

        stat.UpdateStat(_Character.properties);
        research.SetData(_Character.perkIdList);

        // When CastingUI exists, the rest motion plays only if the character is resting, and
        // otherwise no motion is started. Without CastingUI, the idle trigger fires instead.
        if(MonoBehaviourInstance<CastingUI>.inst != null)
        {
            if (MonoBehaviourInstance<CastingUI>.inst.GetRestStatus(false))
                PlayMotion("E_rest");
        }
        else
        {
            PlayTrigger("idle");
        }

    }

    public void SetCharacterLevel(int level)
    {
        Level.text = string.Format("Lv.{0}", level);
    }


    public void SetupFullCharacterTexture(int _Skin, bool existLive2D)
    {
        // Only the first call applies a skin.
        if(FullCharacter != null && isInitSkin == false)
        {
            FullCharacter.SetSkin(_Skin, existLive2D);
            isInitSkin = true;
        }
    }

    public void PlayMotion(string stateName)
    {
        if (FullCharacter != null)
            FullCharacter.PlayMotion(stateName);
    }

    public void PlayTrigger(string triggerName)
    {
        if (FullCharacter != null)
            FullCharacter.SetTri(triggerName);
    }

    public void SetStatus(HealthStatus _healthStatus)
    {
        // NORMAL maps to 1, and any other status to the reciprocal of its underlying value. For
        // example, a value of 4 gives 0.25. Unlike PlayMotion, FullCharacter is not null-checked
        // here.
        float beta = _healthStatus == HealthStatus.NORMAL ? 1 : 1f / (float)_healthStatus;
        FullCharacter.UpdateHealthStatus(beta);
    }

    public void SetVeteran(AcE_WEAPON_TYPE equipWeaponType)
    {
        // The grade number from the field character is cast to VeteranGrade and used to look up
        // the current mastery row for the equipped weapon type.
        VeteranGrade grade = (VeteranGrade)Ingame.inst.player.fieldCharacter.GetVeteranGradeByWeaponType(equipWeaponType);
        AcLogger.Debug("[SetVeteran] Type  = " + equipWeaponType.ToString() + " / Grade = " + grade.GetName());

        veteran.text = equipWeaponType.GetName();

        CharacterMasteryRankData currentMastery = GameDB.battle.GetMasteryRankDataByWeaponType(equipWeaponType, grade);
        currnetMastery.UpdateRank(currentMastery, Ingame.inst.player.GetEquipFamiliarity());
        lbCurrentMasteryOption.text = LocalizationDB.Dynamic("rank_option/" + currentMastery.masteryId);

        // SS has no next rank, so the next box gets NONE and an empty option text.
        if (grade == VeteranGrade.SS)
        {
            nextMastery.UpdateRank(VeteranGrade.NONE, Ingame.inst.player.GetEquipFamiliarity());
            lbNextMasteryOption.text = string.Empty;
        }
        else
        {
            // Otherwise the next rank is the following enum value, and its option key is the
            // current masteryId plus one. For example, masteryId 12 reads "rank_option/13".
            nextMastery.UpdateRank((VeteranGrade)((int)grade + 1), Ingame.inst.player.GetEquipFamiliarity());
            lbNextMasteryOption.text = LocalizationDB.Dynamic("rank_option/" + (currentMastery.masteryId + 1));
        }

        sprFamiliarityType.spriteName = equipWeaponType.GetIconName();

        // The bar shows how far the current familiarity has progressed toward the next rank, as
        // computed by the mastery row.
        masteryExpProgress.value = currentMastery.GetLevelUpPercent(Ingame.inst.player.fieldCharacter.GetFamiliarity(equipWeaponType));
    }

    void SetColorEquipedFamiliarityText()
    {
        AcE_WEAPON_TYPE weaponType = Ingame.inst.player.GetEquipFamiliarity();
        // Maps the weapon type by name onto WeaponType_GameObject_Index. Enum.Parse throws
        // ArgumentException if that enum has no member with the same name.
        int index = (int)Enum.Parse(typeof(WeaponType_GameObject_Index), weaponType.ToString());

        for (byte i = 0; i < arrLabel_FamiliarityValue.Length; i++)
        {
            if (index == i)
            {
                // The equipped weapon's row gets the orange config colour, and every other row
                // gets the fixed muted colour. Both the value label and the type label are
                // coloured.
                arrLabel_FamiliarityValue[i].color = GlobalConfig.color32_Orange;
                arrLabel_FamiliarityType[i].color = GlobalConfig.color32_Orange;
            }
            else
            {
                arrLabel_FamiliarityValue[i].color = new Color(0.71f, 0.68f, 0.63f);
                arrLabel_FamiliarityType[i].color = new Color(0.71f, 0.68f, 0.63f);
            }
        }
    }
    
    void SetAtkValue(float _fAtk)
    {
        // The cast truncates toward zero, so 12.9 shows as "12".
        AttackValue.text = ((int)_fAtk).ToString();
    }

    void SetDfnValue(float _fDfn)
    {
        DefenseValue.text = ((int)_fDfn).ToString();
    }
    
    void SetStance(CharacterStance _Stance)
    {
        string Value = "";
        // Stances other than BATTLE and AVOID leave the text empty and keep the previous icon.
        switch (_Stance)
        {
            case CharacterStance.BATTLE:
                Value = LocalizationDB.Dynamic("전투");
                StanceIcon.spriteName = "Ingame_Main_Icon_Stance_Attack";
                break;

            case CharacterStance.AVOID:
                Value = LocalizationDB.Dynamic("회피");
                StanceIcon.spriteName = "Ingame_Main_Icon_Stance_Evasion";
                break;
        }

        Stance.text = Value;
    }

    public void EquipItemUpdate(Equipments equipments, bool update = false)
    {
        if (equipments == null) return;

        // Walks item type values downward from 14 to just above NONE and handles only the
        // equipable types. Each of those must be one of the six dictionary keys.
        for (int i = 14; i > (int)ItemType.NONE; i--)
        {
            if (((ItemType)i).IsEquipable() == true)
            {
                FieldItem Item = equipments.GetEquipItem((ItemType)i);
                // An empty slot gets a blank FieldItem, so its widget is reset rather than keeping
                // the previous item.
                if ( null == Item ) Item = new FieldItem();
                SetItemEquip(Item, (ItemType)i, update);
            }
        }
    }

    public void SetItemEquip(FieldItem _Item, ItemType _Type, bool _UpdateUI = false)
    {
        CharInfoEquipItem Equip = Equipitems[_Type];
        Equip.SetItemInfo(_Item, _UpdateUI);
        Equipitems[_Type] = Equip;

        // Only the weapon slot carries the almost-broken warning, taken from the item passed in.
        if (_Type == ItemType.WEAPON)
        {
            Equipitems[_Type].SetWeaponAlmostBroken(_Item.weaponAlmostBroken);
        }
    }

    public void ClearEquipments()
    {
        if (Equipitems == null)
        {
            return;
        }

        for (int i = 14; i > (int)ItemType.NONE; i--)
        {
            // Only slots that currently report an item are reset. Each gets a blank item with a UI
            // update.
            if (Equipitems.ContainsKey((ItemType)i) && Equipitems[(ItemType)i].IsEquip())
            {
                FieldItem data = new FieldItem();
                Equipitems[(ItemType)i].SetItemInfo(data, true);
            }
        }
    }

    public void OnClickGiveUp()
    {
        // Team mode shows a message box and stops. Otherwise the give-up popup is delegated to the
        // basic in-game panel.
        if (Ingame.inst.game.PlayMode.IsTeamMode())
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage("팀전에서는 게임을 포기할 수 없습니다.", AcE_MESSAGE_BOX_TYPE.OK);
            return;
        }

        Ingame_Panel<Ingame_Basic>.inst.OnPopupGiveup();
    }

    public void OnClickVeteranTooltip()
    {
        AcLogger.Debug("[OnClicked] vetenran tooltip");
        // Toggles the mastery tooltip: it hides the tooltip if it is shown and shows it otherwise.
        if ( tooltipVeteran.activeSelf == true )
        {
            tooltipVeteran.SetActive(false);
            return;
        }

        tooltipVeteran.SetActive(true);
    }

    public void OnClickEquipedItem(ButtonProperty property)
    {
        if (property == null)
        {
            return;
        }

        int Select = property.optionNumber;
        FieldItem EquipedItem = new FieldItem();
        ItemType Type = ItemType.NONE;
        // Uses the same 1 to 6 mapping as ReleaseItem, but reads the item from the slot widget
        // rather than from the player.
        switch (Select)
        {
            case 1:
                {
                    Type = ItemType.WEAPON;
                    EquipedItem = Equipitems[ItemType.WEAPON].GetEquipedItem();
                }
                break;

            case 2:
                {
                    Type = ItemType.ARM_PROTECTOR;
                    EquipedItem = Equipitems[ItemType.ARM_PROTECTOR].GetEquipedItem();
                }
                break;

            case 3:
                {
                    Type = ItemType.TRINKET;
                    EquipedItem = Equipitems[ItemType.TRINKET].GetEquipedItem();
                }
                break;

            case 4:
                {
                    Type = ItemType.HEAD_PROTECTOR;
                    EquipedItem = Equipitems[ItemType.HEAD_PROTECTOR].GetEquipedItem();
                }
                break;

            case 5:
                {
                    Type = ItemType.CHEST_PROTECTOR;
                    EquipedItem = Equipitems[ItemType.CHEST_PROTECTOR].GetEquipedItem();
                }
                break;

            case 6:
                {
                    Type = ItemType.LEG_PROTECTOR;
                    EquipedItem = Equipitems[ItemType.LEG_PROTECTOR].GetEquipedItem();
                }
                break;
        }

        if (Type == ItemType.NONE)
        {
            return;
        }

        if (EquipedItem == null)
        {
            return;
        }

        // Fills the item popup with the item, sets its buttons for equipped-item mode, and only
        // then opens it.
        Ingame_Panel<Ingame_ItemPopup>.inst.SetItemBasic(EquipedItem, true);
        Ingame_Panel<Ingame_ItemPopup>.inst.SetItemBtnStatus(Ingame_ItemPopup.PopupType.CharacterEquipment, EquipedItem);
        Ingame_Panel<Ingame_ItemPopup>.inst.openPopup();
    }

    public void OnDebugGiveUp()
    {
    }

}
