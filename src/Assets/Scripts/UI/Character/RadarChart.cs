/*
 * Draws a five-axis radar chart from child UITextures, growing them over about a second to show
 * values relative to the league maximum. SetData changes texture, colour and depth only when the
 * chart type changes, stores the size and starts one coroutine per category. Each texture's width
 * comes from its own category and its height from the next category's.
 */
using System.Collections;
using UnityEngine;
using BlackSurvival.Model;

public class RadarChart : MonoBehaviour
{
    public enum ChartType
    {
        None,
        LeagueAverage,
        My
    }

    public enum RadarSize
    {
        /// <summary>
        /// These values are the pixel length of an axis at a relative value of 1.0.
        /// </summary>
        RankHistroy = 160,          // 명예의 전당 화면 크기
        SeasonReview = 200,         // 시즌 보상 화면 크기
    }

    private RadarSize radarSize = RadarSize.RankHistroy; // 현재 크기

    private ChartType chartType;

    [SerializeField]
    private UITexture[] textures;
    [SerializeField]
    private Texture league_texture;
    [SerializeField]
    private Texture my_texture;

    void Awake()
    {
        // The serialized array is replaced by the child textures, and their sizes are zeroed so
        // the chart grows from nothing.
        textures = transform.GetComponentsInChildren<UITexture>();
        foreach (var texture in textures)
        {
            texture.width = 0;
            texture.height = 0;
        }
    }

    /// <summary>
    /// chartType starts as None, so the first call with LeagueAverage or My always applies
    /// textures.
    /// </summary>
    public void SetData(ChartType chartType, RadarSize radarSize, UserRadarInfo info)
    {
        // 차트 타입 (평균 / 유저) 이 변경된 경우에만 차트 변경 (변경 안됬다면 사이즈만 변경해줌)
        if (this.chartType != chartType)
        {
            // 차트 타입 변경
            this.chartType = chartType;

            // Set Chart Type
            if (chartType == ChartType.LeagueAverage)
            {
                foreach (var texture in textures)
                {
                    texture.mainTexture = league_texture;
                    // The league average is drawn semi-transparent and below the player's chart
                    // (depth 4 against 5).
                    texture.color = new Color(1, 1, 1, 0.8f);
                    texture.depth = 4;
                }
            }
            else
            {
                foreach (var texture in textures)
                {
                    texture.mainTexture = my_texture;
                    texture.color = Color.white;
                    texture.depth = 5;
                }
            }
        }
        this.radarSize = radarSize;

        // 5개의 인덱스로 타입이 지정되있음
        StartCoroutine(RenderChart(UserRadarInfo.ChartCategory.Level,      info.league, info.GetValue(UserRadarInfo.ChartCategory.Level)));
        StartCoroutine(RenderChart(UserRadarInfo.ChartCategory.Mastery,     info.league, info.GetValue(UserRadarInfo.ChartCategory.Mastery)));
        StartCoroutine(RenderChart(UserRadarInfo.ChartCategory.AliveTime,   info.league, info.GetValue(UserRadarInfo.ChartCategory.AliveTime)));
        StartCoroutine(RenderChart(UserRadarInfo.ChartCategory.Damage,      info.league, info.GetValue(UserRadarInfo.ChartCategory.Damage)));
        StartCoroutine(RenderChart(UserRadarInfo.ChartCategory.KillMob,     info.league, info.GetValue(UserRadarInfo.ChartCategory.KillMob)));
    }

    /// <summary>
    /// 각각 차트 만들어주는 함수
    /// </summary>
    /// <param name="type">레벨, 레벨당숙련도 , 생존 시간, 대미지량, 킬 숫자 순서</param>
    /// <returns></returns>
    IEnumerator RenderChart(UserRadarInfo.ChartCategory type, League myLeague, float myValue)
    {
        // The value stays 0 when myValue is not positive or the league has no data.
        float value = 0f;
        if (myValue > 0)
        {
            var data = GameDB.radarChart.GetData(myLeague, type.ToString());
            if (data != null)
            {
                // For example, myValue 50 with max 40 gives 1.25; the 1.375 cap makes the longest
                // axis 275 pixels at SeasonReview size.
                value = Mathf.Clamp(myValue / data.GetMax(), 0f, 1.375f);
            }
        }

        // The category's integer value indexes textures, so there must be a texture for each
        // category.
        int index = (int)type;

        const float duration = 1f;
        var startTime = Time.time;

        // The loop runs about 1.1 seconds; Lerp clamps t at 1, so the last tenth holds the final
        // size.
        while ((Time.time - startTime) <= duration * 1.1f)
        {
            var tmpSize = Mathf.Lerp(0f, value, (Time.time - startTime) / duration);

            // now
            {
                var size = textures[index].localSize;
                size.x = (int)this.radarSize * tmpSize;
                // Sizes are truncated to whole pixels.
                textures[index].width = (int)size.x;
                textures[index].height = (int)size.y;
            }
            // before
            {
                // The previous index wraps, so category 0 sets the height of the last texture.
                var beforeIndex = (index + textures.Length - 1) % textures.Length;
                var beforeSize = textures[beforeIndex].localSize;
                beforeSize.y = (int)this.radarSize * tmpSize;
                textures[beforeIndex].width = (int)beforeSize.x;
                textures[beforeIndex].height = (int)beforeSize.y;
            }

            yield return null;
        }
    }
}
