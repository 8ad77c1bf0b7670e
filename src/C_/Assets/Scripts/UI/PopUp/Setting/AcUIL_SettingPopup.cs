/*
 * Settings popup that switches between tab pages found among its children. _Awake wires three tab
 * buttons of one toggle group to SetTabUI, each with its own page type, and collects every
 * AcUIL_SettingBase child into _listTabUI. Each time data is set, the Basic tab button is marked
 * and its page opened. Closing the popup closes whichever pages are active. A back press is
 * offered to the pages in list order, and the first page that consumes it ends the search.
 */
using UnityEngine;
using System.Collections.Generic;

public class AcUIL_SettingPopup : AcUIPopup
{
    public enum AcE_SettingType
    {
        Basic,
        Game,
        Steam
    }

    List<AcUIL_SettingBase> _listTabUI = new List<AcUIL_SettingBase>();
    
    protected override void _Awake()
    {
        GameObject go = null;
        go = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Setting, gameObject, "Btn_Basic", OnClick_Btn_Basic, AcE_SOUND_FX_TYPE.UI_BTN);
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label", "기본 설정");
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label_SelectTitle", "기본 설정");

        go = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Setting, gameObject, "Btn_Game", OnClick_Btn_Game, AcE_SOUND_FX_TYPE.UI_BTN);
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label", "게임 설정");
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label_SelectTitle", "게임 설정");

        {
            go = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Setting, gameObject, "Btn_Steam", OnClick_Btn_Steam, AcE_SOUND_FX_TYPE.UI_BTN);
            AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label", "PC 설정");
            AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label_SelectTitle", "PC 설정");
        }

        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_SettingTitle", "LOBBY_COLLAPSED_09");

        AcGameObject.FindComponentsInchild<AcUIL_SettingBase>(gameObject, ref _listTabUI);
    }

    /// <summary>
    /// Runs on every data set, so the popup reopens on the Basic tab whichever tab was shown last.
    /// </summary>
    protected override void _SetData(object data)
    {
        AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Setting, "Btn_Basic");
        OnClick_Btn_Basic();
    }

    protected override void _Close()
    {
        _listTabUI.ForEach((AcUIL_SettingBase ui) =>
        {
            if (ui.gameObject.activeSelf)
            {
                ui.Close();
            }
        }
            );
    }

    /// <summary>
    /// Returns true as soon as one page reports that it handled the back press, so later pages are
    /// not asked; with no pages it returns false.
    /// </summary>
    protected override bool _OnBack()
    {
        foreach (var tabUI in _listTabUI)
        {
            if (tabUI.OnBack())
            {
                return true;
            }
        }

        return false;
    }

    void OnClick_Btn_Basic()
    {
        SetTabUI(AcE_SettingType.Basic);
    }
    
    void OnClick_Btn_Game()
    {
        SetTabUI(AcE_SettingType.Game);
    }

    void OnClick_Btn_Steam()
    {
        SetTabUI(AcE_SettingType.Steam);
    }

    /// <summary>
    /// A page is active only when its type equals the requested one. Close runs only on pages that
    /// were showing and are now being hidden. Show runs on the matching page on every call, so
    /// clicking the current tab again shows that page anew.
    /// </summary>
    void SetTabUI(AcE_SettingType type)
    {
        _listTabUI.ForEach((AcUIL_SettingBase ui) =>
        {
            bool isActive = (ui.GetSettingType() == type) ? true : false;

            if (ui.gameObject.activeSelf && !isActive)
            {
                ui.Close();
            }

            ui.gameObject.SetActive(isActive);

            if (isActive)
            {
                ui.Show();
            }
        }
            );
    }
}
