/*
 * Hosts the dictionary screen's five content parts and the tab buttons that switch between them.
 * _Awake looks each part up by its AcE_UI_PART value and child name, then wires one tab per part
 * into the L_Dictionary toggle group. A tab click asks AcUIManager to change to the dictionary
 * scene with that part. _ChangeScene highlights the tab whose button name matches the part, so the
 * button names used in _Awake and in _ChangeScene must agree.
 */
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_Dictionary : AcUIScene
{
    /// <summary>
    /// Each part is assigned once in _Awake and can only be read by other code.
    /// </summary>
    public AcUIL_DictionaryPart_Item p_partItem { get; private set; }
    public AcUIL_DictionaryPart_Area p_partArea { get; private set; }
    public AcUIL_DictionaryPart_WildAnimals p_partWildAnimals { get; private set; }
    public AcUIL_DictionaryPart_Guide p_partGuide { get; private set; }
    public AcUIL_DictionaryPart_ResearchBackground p_partResearchBackground { get; private set; }

    public override void _Awake()
    {
        p_partItem = this.FindPart<AcUIL_DictionaryPart_Item>(AcE_UI_PART.L_Dictionary_Item, "Part_Item");
        p_partArea = this.FindPart<AcUIL_DictionaryPart_Area>(AcE_UI_PART.L_Dictionary_Area, "Part_Area");
        p_partWildAnimals = this.FindPart<AcUIL_DictionaryPart_WildAnimals>(AcE_UI_PART.L_Dictionary_WildAnimals, "Part_WildAnimals");
        p_partGuide = this.FindPart<AcUIL_DictionaryPart_Guide>(AcE_UI_PART.L_Dictionary_Guide, "Part_Guide");
        p_partResearchBackground = this.FindPart<AcUIL_DictionaryPart_ResearchBackground>(AcE_UI_PART.L_Dictionary_ResearchBackground, "Part_ResearchBackground");

        // One variable serves every tab. It holds the button returned by EventClick so that
        // button's two labels can be set.
        GameObject goTabBtn = null;

        goTabBtn = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Dictionary, gameObject, "Btn_Item", OnClick_Btn_Item);
        // Selected and unselected states get the same text; every tab has both label children set.
        AcSingleton<AcUIManager>.Instance.SetUILabel(goTabBtn, "Label_Selected", "아이템");
        AcSingleton<AcUIManager>.Instance.SetUILabel(goTabBtn, "Label_UnSelected", "아이템");

        goTabBtn = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Dictionary, gameObject, "Btn_Area", OnClick_Btn_Area);
        AcSingleton<AcUIManager>.Instance.SetUILabel(goTabBtn, "Label_Selected", "지역");
        AcSingleton<AcUIManager>.Instance.SetUILabel(goTabBtn, "Label_UnSelected", "지역");

        goTabBtn = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Dictionary, gameObject, "Btn_WildAnimals", OnClick_Btn_WildAnimals);
        AcSingleton<AcUIManager>.Instance.SetUILabel(goTabBtn, "Label_Selected", "야생동물");
        AcSingleton<AcUIManager>.Instance.SetUILabel(goTabBtn, "Label_UnSelected", "야생동물");

        goTabBtn = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Dictionary, gameObject, "Btn_Guide", OnClick_Btn_Guide);
        AcSingleton<AcUIManager>.Instance.SetUILabel(goTabBtn, "Label_Selected", "가이드");
        AcSingleton<AcUIManager>.Instance.SetUILabel(goTabBtn, "Label_UnSelected", "가이드");

        goTabBtn = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Dictionary, gameObject, "Btn_ResearchBackground", OnClick_Btn_ResearchBackground);
        // This tab passes a path-style key to SetUILabel rather than plain text.
        AcSingleton<AcUIManager>.Instance.SetUILabel(goTabBtn, "Label_Selected", "lobby_scenario/main_menu/background");
        AcSingleton<AcUIManager>.Instance.SetUILabel(goTabBtn, "Label_UnSelected", "lobby_scenario/main_menu/background");
    }

    public override void _Start()
    {
    }

    public override bool _OnBack()
    {
        return false;
    }

    /// <summary>
    /// Maps the requested part to its tab button name and marks that tab active. Part types not
    /// listed leave the tab state unchanged.
    /// </summary>
    public override void _ChangeScene(AcE_UI_PART partType)
    {
        switch (partType) 
        {
            case AcE_UI_PART.L_Dictionary_Item:
                {
                    AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Dictionary, "Btn_Item");
                }
                break;
            case AcE_UI_PART.L_Dictionary_Area:
                {
                    AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Dictionary, "Btn_Area");
                }
                break;
            case AcE_UI_PART.L_Dictionary_WildAnimals:
                {
                    AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Dictionary, "Btn_WildAnimals");
                }
                break;
            case AcE_UI_PART.L_Dictionary_Guide:
                {
                    AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Dictionary, "Btn_Guide");
                }
                break;
            case AcE_UI_PART.L_Dictionary_ResearchBackground:
                {
                    AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Dictionary, "Btn_ResearchBackground");
                }
                break;
        }
    }

    public override void _CloseScene()
    {
    }

    //Callback--------------------------------
    void OnClick_Btn_Item()
    {
        // Each handler passes the dictionary scene and its own part value; these are the same
        // values _ChangeScene matches to choose the tab.
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Dictionary, AcE_UI_PART.L_Dictionary_Item);
    }

    void OnClick_Btn_Area()
    {
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Dictionary, AcE_UI_PART.L_Dictionary_Area);
    }

    void OnClick_Btn_WildAnimals()
    {
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Dictionary, AcE_UI_PART.L_Dictionary_WildAnimals);
    }

    void OnClick_Btn_Guide()
    {
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Dictionary, AcE_UI_PART.L_Dictionary_Guide);
    }

    void OnClick_Btn_ResearchBackground()
    {
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Dictionary, AcE_UI_PART.L_Dictionary_ResearchBackground);
    }
}
