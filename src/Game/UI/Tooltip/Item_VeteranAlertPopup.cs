/*
 * Warns before equipping an item whose weapon type the player has low mastery in, and lists the
 * types the player is better at. MasteryInformation keeps the player's familiarity for one weapon
 * type; the popup holds seven and refreshes all of them each time SetupPopup opens it. Apply runs
 * the callback given to SetupPopup, closes, and in scenario mode also runs a separately registered
 * callback; cancel only closes. SetupPopup must run before OnClickApply, since the apply callback
 * is set only there.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using BlackSurvival.Model;

/// <summary>
/// Familiarity is read from the current player when built and again on each refresh; between
/// refreshes the value can be stale.
/// </summary>
public class MasteryInformation
{
    public float veteranGrade;
    public BlackSurvival.Model.AcE_WEAPON_TYPE weaponType;

    public MasteryInformation(BlackSurvival.Model.AcE_WEAPON_TYPE weaponType)
    {
        this.weaponType = weaponType;
        RefreshMasteryInformation();
    }

    public void RefreshMasteryInformation()
    {
        veteranGrade = Ingame.inst.player.GetFamiliarity(weaponType);
    }
}

public class Item_VeteranAlertPopup : MonoBehaviour
{
    private UILabel TopLabel;
    private UILabel BottomLabel;
    private Transform AlertBGPanel;

    private System.Action ApplyCallBack;

    private MasteryInformation[] MasteryInfo;

    private System.Action battlePractice_warningMastery_cb;
    /// <summary>
    /// Only stored in scenario mode; in other modes the call is ignored and any earlier callback
    /// stays.
    /// </summary>
    public void SetBattlePracticeWarningMasteryCallback(System.Action cb)
    {
        if (Ingame.inst.game.PlayMode == PlayMode.SCENARIO)
        {
            battlePractice_warningMastery_cb = cb;
        }
    }

    private void Awake()
    {
        // The popup starts hidden and its labels are found by child path, so renaming those
        // children breaks them.
        gameObject.SetActive(false);

        TopLabel = AcGameObject.FindComponent<UILabel>(transform, "TopLabel");
        BottomLabel = AcGameObject.FindComponent<UILabel>(transform, "BottomLabel");
        AlertBGPanel = AcGameObject.FindComponent<Transform>(transform, "Alert_BG_Panel/Alert_BG");

        MasteryInfo = new MasteryInformation[7];

        MasteryInfo[0] = new MasteryInformation(BlackSurvival.Model.AcE_WEAPON_TYPE.PUNCH);
        MasteryInfo[1] = new MasteryInformation(BlackSurvival.Model.AcE_WEAPON_TYPE.THROW);
        MasteryInfo[2] = new MasteryInformation(BlackSurvival.Model.AcE_WEAPON_TYPE.BLUNT);
        MasteryInfo[3] = new MasteryInformation(BlackSurvival.Model.AcE_WEAPON_TYPE.BOW);
        MasteryInfo[4] = new MasteryInformation(BlackSurvival.Model.AcE_WEAPON_TYPE.BLADE);
        MasteryInfo[5] = new MasteryInformation(BlackSurvival.Model.AcE_WEAPON_TYPE.GUN);
        MasteryInfo[6] = new MasteryInformation(BlackSurvival.Model.AcE_WEAPON_TYPE.STAB);
    }

    public void SetupPopup(System.Action applyCallback, ItemData selectItemData)
    {
        var tagStr = new StringBuilder();

        for(int i =0; i < MasteryInfo.Length; ++i)
        {
            MasteryInfo[i].RefreshMasteryInformation();
        }

        gameObject.SetActive(true);
        AlertBGPanel.gameObject.SetActive(true);

        ApplyCallBack = applyCallback;

        // The item type name goes inside brackets, e.g. "[Blade]", into the top warning.
        tagStr.AppendFormat("[{0}]", selectItemData.GetItemTypeName());

        TopLabel.text = LocalizationDB.StringFormat("인게임안내문구1_\"[B70000]{0}[-] 계열의 숙련도가 낮아 장착 시 공격력에 패널티를 받습니다\\n\\n그래도 장착하시겠습니까?\"", tagStr.ToString());
        // The same builder is cleared and reused for the bottom list.
        tagStr.Remove(0, tagStr.Length);

        tagStr.Append("[");


        // 내림차순으로 정렬
        List<MasteryInformation> temps = new List<MasteryInformation>();
        for (int i = 0; i < MasteryInfo.Length; ++i)
        {
            // Types whose grade is exactly 55 are left out of the suggested list.
            if (MasteryInfo[i].veteranGrade != 55f)
                temps.Add(MasteryInfo[i]);
        }
        // Returning 1 when a is lower sorts highest first, e.g. grades 60, 80, 70 become 80, 70,
        // 60; List.Sort is not stable, so equal grades have no fixed order.
        temps.Sort((a, b) =>
        {
            if (a.veteranGrade < b.veteranGrade)
                return 1;
            else if (a.veteranGrade > b.veteranGrade)
                return -1;

            return 0;
        });

        // Names are joined with commas, e.g. "[Gun, Blade]"; when every type is left out the text
        // is "[]".
        for (int i = 0; i < temps.Count; ++i)
        {
            if (i > 0) tagStr.Append(", ");
            tagStr.Append(temps[i].weaponType.GetName());
        }
        tagStr.Append("]");

        BottomLabel.text = LocalizationDB.StringFormat("인게임안내문구2_\"현재 캐릭터에 적합한 숙련도는 [D8B31E]{0}[-] 입니다.\"", tagStr.ToString());
    }

    public void OnClickApply()
    {
        // The caller's action runs before the popup closes.
        ApplyCallBack();
        ClosedPopup();


        if (Ingame.inst.game.PlayMode == PlayMode.SCENARIO && battlePractice_warningMastery_cb != null)
        {
            battlePractice_warningMastery_cb();
        }
    }

    public void OnClickCancle()
    {
        ClosedPopup();
    }

    private void ClosedPopup()
    {
        gameObject.SetActive(false);
        AlertBGPanel.gameObject.SetActive(false);
    }
}
