/*
 * Shows a character's three research perks as icons, with a tooltip that opens on click. Awake
 * finds the main icon, the three achievement buttons and the hidden Info panel, and wires each
 * button to ShowToolTip with its slot index. SetData stores the perk id list and sets the sprites.
 * ShowToolTip reads the same list to fill the title and description, sizes the background, and
 * starts CheckToolTip, which hides the panel on the next mouse press. Nothing appears until
 * SetData has supplied a non-empty list, because ShowToolTip returns early otherwise.
 */
using BlackSurvival.Model;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ingame_CharInfo_Research : MonoBehaviour
{
    UISprite researchAchievement_icon_sprite;
    UISprite[] achievement_icon_sprites;
    Transform info_tr;
    UILabel info_label;
    UILabel _infoTitleLabel;
    UISprite _sprBG;

    /// <summary>
    /// Slot whose tooltip was last opened, or -1 for none. Clicking the same slot twice in a row
    /// resets it to -1 instead of reopening the tooltip.
    /// </summary>
    int showing_info_index = -1;

    List<int> perkIds;

    private void Awake()
    {
        researchAchievement_icon_sprite = transform.Find("Sprite_ResearchAchievement").GetComponent<UISprite>();
        achievement_icon_sprites = new UISprite[3];

        for (int i = 0; i < achievement_icon_sprites.Length; i++)
        {
            // Button children are named Achievement_01 to Achievement_03, built by formatting i +
            // 1 with two digits.
            ArchTweenButton button = transform.Find("Achievement_" + (i + 1).ToString("00")).GetComponent<ArchTweenButton>();
            // Copies the counter so each callback keeps its own slot number. A for-loop variable
            // is shared across iterations, so capturing i directly would pass 3 to every button.
            int idx = i;
            button.SetClickCallback(new EventDelegate(() => {
                ShowToolTip(idx);
            }));
            achievement_icon_sprites[i] = button.transform.Find("Sprite_Icon").GetComponent<UISprite>();
        }

        info_tr = transform.Find("Info");
        info_label = AcGameObject.FindComponent<UILabel>(info_tr.gameObject, "ContentsLabel");
        _infoTitleLabel = AcGameObject.FindComponent<UILabel>(info_tr.gameObject, "TitleLabel");
        _sprBG = AcGameObject.FindComponent<UISprite>(info_tr.gameObject, "Sprite_Bg");
        info_tr.gameObject.SetActive(false);

    }

    public void SetData(List<int> perkIds)
    {
        this.perkIds = perkIds;

        if (perkIds != null && perkIds.Count > 0)
        {
            // Slot 0 shows the first perk twice, as the main icon and as the special icon. Slots 1
            // and 2 show the normal icons of the second and third perks.
            researchAchievement_icon_sprite.spriteName = GameDB.perk.GetPerkData(perkIds[0]).GetPerkIconName_Main();
            achievement_icon_sprites[0].spriteName = GameDB.perk.GetPerkData(perkIds[0]).GetPerkIconName_Speical();
            achievement_icon_sprites[1].spriteName = GameDB.perk.GetPerkData(perkIds[1]).GetPerkIconName_Normal();
            achievement_icon_sprites[2].spriteName = GameDB.perk.GetPerkData(perkIds[2]).GetPerkIconName_Normal();
        }
    }

    void ShowToolTip(int i)
    {
        if (perkIds == null || perkIds.Count <= 0)
            return;

        // Stops any pending close-watcher first, so an older coroutine can't hide the tooltip that
        // is about to be shown.
        if (toolTipCoroutine != null)
            StopCoroutine(toolTipCoroutine);

        if (showing_info_index == i)
        {
            showing_info_index = -1;
            return;
        }

        showing_info_index = i;

        info_tr.position = achievement_icon_sprites[showing_info_index].transform.position;
        info_tr.gameObject.SetActive(true);

        PerkData data = null;
        switch (i)
        {
            case 0:
                data = GameDB.perk.GetPerkData(perkIds[0]);
                if (data != null)
                {
                    // The title is wrapped in an inline colour tag that ends at the closing [-]
                    // marker.
                    _infoTitleLabel.text = "[E46820FF]" + data.GetPerkTitle_Special() + "[-]";
                    info_label.text = GameDB.perk.GetPerkData(perkIds[0]).GetPerkDesc_Special();
                }
                break;

            case 1:
                data = GameDB.perk.GetPerkData(perkIds[1]);
                if (data != null)
                {
                    _infoTitleLabel.text = "[E46820FF]" + data.GetPerkTitle_Normal() + "[-]";
                    info_label.text = GameDB.perk.GetPerkData(perkIds[1]).GetPerkDesc_Normal();
                }
                break;

            case 2:
                data = GameDB.perk.GetPerkData(perkIds[2]);

                if (data != null)
                {
                    _infoTitleLabel.text = "[E46820FF]" + data.GetPerkTitle_Normal() + "[-]";
                    info_label.text = GameDB.perk.GetPerkData(perkIds[2]).GetPerkDesc_Normal();
                }
                break;

            default:
                break;
        }

        if (data == null)
            return;
        // The background spans the wider of the two labels plus 25. For example, content 300 and
        // title 220 give 325.
        int maxWidth = info_label.width;
        if (maxWidth < _infoTitleLabel.width)
        {
            maxWidth = _infoTitleLabel.width;
        }
        _sprBG.width = maxWidth + 25;

        toolTipCoroutine = StartCoroutine(CheckToolTip());
    }

    private Coroutine toolTipCoroutine;

    IEnumerator CheckToolTip()
    {
        while (true)
        {
            // Yields before checking, so the mouse press in the frame that opened the tooltip does
            // not close it at once.
            yield return null;
            if (Input.GetMouseButtonDown(0))
                break;
        }

        info_tr.gameObject.SetActive(false);
    }
}
