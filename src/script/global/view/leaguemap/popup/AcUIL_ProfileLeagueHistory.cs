/*
 * Finds, for every chart category, a pair of labels among the object's children, named
 * Label_League_ and Label_My_ plus the category. The map is built once, from Awake or from the
 * first SetData. SetData then writes the league value and the player's value into each pair. Open
 * and Close toggle the object's active state, and IsOpend reads it back.
 */
using System;
using System.Collections.Generic;
using BlackSurvival.Model;

/// <summary>
/// 리그 평균과 내 평균 기록(레벨, 숙련도, 생존 시간, 피해량, 야생동물 처치)을 나란히 보여주는 상자.
/// </summary>
public class AcUIL_ProfileLeagueHistory : UnityEngine.MonoBehaviour
{
    private readonly Dictionary<UserRadarInfo.ChartCategory, (UILabel league, UILabel my)> _labels = new Dictionary<UserRadarInfo.ChartCategory, (UILabel, UILabel)>();

    private void Awake()
    {
        Init();
    }

    public void Init()
    {
        // Guards the second call, since both Awake and SetData call Init.
        if (_labels.Count > 0)
            return;
        foreach (UserRadarInfo.ChartCategory category in Enum.GetValues(typeof(UserRadarInfo.ChartCategory)))
        {
            UILabel league = null;
            UILabel my = null;
            AcGameObject.FindComponent(gameObject, "Label_League_" + category, ref league);
            AcGameObject.FindComponent(gameObject, "Label_My_" + category, ref my);
            _labels.Add(category, (league, my));
        }
    }

    public virtual void SetData(UserRadarInfo leagueInfo, UserRadarInfo myInfo)
    {
        // Covers SetData on an object that has never been active, where Unity has not run Awake
        // yet.
        Init();
        foreach (var label in _labels)
        {
            // "0.##" keeps at most two decimals: 12.345 shows as "12.35" and 3 as "3".
            label.Value.league.text = leagueInfo.GetValue(label.Key).ToString("0.##");
            label.Value.my.text = myInfo.GetValue(label.Key).ToString("0.##");
        }
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public bool IsOpend()
    {
        return gameObject.activeSelf;
    }
}
