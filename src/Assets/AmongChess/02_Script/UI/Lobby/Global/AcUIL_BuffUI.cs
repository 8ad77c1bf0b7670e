/*
 * Shows how many buffs the player has and hides itself when the count is zero; a null buff list
 * counts as zero.
 */
using UnityEngine;

/// <summary>
/// 로비 상단의 버프(보너스 보상 이벤트) 표시.
/// </summary>
public class AcUIL_BuffUI : MonoBehaviour
{
    private UILabel _lblCount;

    private void Awake()
    {
        AcGameObject.FindComponent(gameObject, "Label_Count", ref _lblCount);
    }

    public void SetData()
    {
        int count = AcSingleton<AcPlayerInfo>.Instance.p_buffs == null ? 0 : AcSingleton<AcPlayerInfo>.Instance.p_buffs.Count;
        _lblCount.text = count.ToString();
        gameObject.SetActive(count > 0);
    }
}
