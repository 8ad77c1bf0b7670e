/*
 * Lobby community screen with three parts, friends, received requests and add-friend, each chosen
 * by a tab button. _Awake finds the three parts and registers each tab in the L_Community toggle
 * group, giving its selected and unselected labels the same text key. A tab click asks the UI
 * manager to switch to this scene with the matching part, and _ChangeScene highlights the tab for
 * the part it is given.
 */
using UnityEngine;

public class AcUIL_Community : AcUIScene
{
    private const string _btnRequest = "BTN_Request";
    private const string _btnFriend = "BTN_Friend";
    private const string _btnAddFriend = "BTN_AddFriend";

    public AcUIL_CommunityPart_Request p_partRequest { get; private set; }
    public AcUIL_CommunityPart_Friend p_partFriend { get; private set; }
    public AcUIL_CommunityPart_AddFriend p_partAddFriend { get; private set; }
    public override void _Awake()
    {
        p_partFriend = FindPart<AcUIL_CommunityPart_Friend>(AcE_UI_PART.L_Community_Friend, "Part_Friend");
        p_partRequest = FindPart<AcUIL_CommunityPart_Request>(AcE_UI_PART.L_Community_Request, "Part_Request");
        p_partAddFriend = FindPart<AcUIL_CommunityPart_AddFriend>(AcE_UI_PART.L_Community_AddFriend, "Part_Add");       
        
        GameObject go = null;
        go = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Community, gameObject, "Btn_TabFriend", OnClick_Tab_Friend, AcE_SOUND_FX_TYPE.UI_BTN);
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label_Selected", "SB_CM_015");
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label_UnSelected", "SB_CM_015");

        go = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Community, gameObject, "Btn_TabRequest", OnClick_Tab_Request, AcE_SOUND_FX_TYPE.UI_BTN);
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label_Selected", "SB_CM_006");
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label_UnSelected", "SB_CM_006");

        go = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Community, gameObject, "Btn_TabAdd", OnClick_Tab_Add, AcE_SOUND_FX_TYPE.UI_BTN);
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label_Selected", "SB_CM_032");
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label_UnSelected", "SB_CM_032");
    }

    /// <summary>
    /// Only the three community parts highlight a tab; any other part type leaves the tab state
    /// unchanged.
    /// </summary>
    public override void _ChangeScene(AcE_UI_PART partType)
    {
        if (partType == AcE_UI_PART.L_Community_Friend)
        {
            AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Community, "Btn_TabFriend");
            return;
        }

        if (partType == AcE_UI_PART.L_Community_Request)
        {
            AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Community, "Btn_TabRequest");
            return;
        }

        if (partType == AcE_UI_PART.L_Community_AddFriend)
        {
            AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Community, "Btn_TabAdd");
            return;
        }
    }

    public override void _CloseScene()
    {
        return;
    }

    /// <summary>
    /// Always returns false, for every back press.
    /// </summary>
    public override bool _OnBack()
    {
        return false;
    }

    /// <summary>
    /// Tab clicks only request the scene change through the UI manager and set no tab state
    /// themselves.
    /// </summary>
    private void OnClick_Tab_Friend()
    {
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Community, AcE_UI_PART.L_Community_Friend);
    }

    private void OnClick_Tab_Request()
    {
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Community, AcE_UI_PART.L_Community_Request);
    }

    private void OnClick_Tab_Add()
    {
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Community, AcE_UI_PART.L_Community_AddFriend);
    }
}
