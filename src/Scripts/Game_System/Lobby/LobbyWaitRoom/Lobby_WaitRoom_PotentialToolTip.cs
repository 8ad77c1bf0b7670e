/*
 * Each time it is enabled, fills the tooltip with the name and description of the user's activated
 * potential skill.
 */
using UnityEngine;

public class Lobby_WaitRoom_PotentialToolTip : MonoBehaviour
{
    public UILabel tipName;
    public UILabel desc;
    void OnEnable()
    {
        tipName.text = AcSingleton<AcPlayerInfo>.Instance.p_user.GetActivatedPotentialSkillData().GetName();
        desc.text = AcSingleton<AcPlayerInfo>.Instance.p_user.GetActivatedPotentialSkillData().GetDesc();
    }
}
