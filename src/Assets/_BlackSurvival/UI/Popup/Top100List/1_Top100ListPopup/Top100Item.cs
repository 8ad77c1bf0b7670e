/*
 * Fills one row of a top-100 league ranking: nickname, points, a rank icon, and either a
 * rank-number sprite or a text rank. Awake caches the child widgets and registers four colour sets
 * with indices 0 to 3. TryParseColor picks set 1 to 3 for ranks 1 to 3 and set 0 for any other
 * rank, then SetColor applies it to the labels, frame and row background. SetLeagueTop100Info
 * draws a regular entry. SetMyRankInfo first shows placeholder text while IsAssigningLeague or
 * IsHerbivoreLeague holds, and only otherwise takes the regular path.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// Top100 아이템
/// </summary>
public class Top100Item : MonoBehaviour
{
    /// <summary>
    /// 닉네임 (상위 리그는 하이 랭커 컬러 변경)
    /// </summary>
    private UILabel nickname;

    /// <summary>
    /// 포인트 (상위 리그는 하이 랭커 컬러 변경)
    /// </summary>
    private UILabel point;

    /// <summary>
    /// 순위 내 순위
    /// </summary>
    private UILabel rankNumber;

    /// <summary>
    /// 순위 내 순위 아이콘
    /// </summary>
    private UISprite spriteRankNumber;

    /// <summary>
    /// 순위 아이콘
    /// </summary>
    private UISprite spriteRank;

    /// <summary>
    /// 프레임
    /// </summary>
    private UISprite spriteFrame;

    /// <summary>
    /// 아이템 백그라운드
    /// </summary>
    private UISprite spriteItem;

    /// <summary>
    /// 상위 리그 기준.
    /// </summary>
    private const int standardNormalRank = 4;

    /// <summary>
    /// 하이 랭커 및 노멀 랭커 리그 컬러 세팅
    /// </summary>
    public List<Top100ItemColor> colorList = new();

    /// <summary>
    /// The colour sets are added here, so TryParseColor must not run before Awake.
    /// </summary>
    private void Awake()
    {
        spriteItem = GetComponent<UISprite>();
        nickname = AcGameObject.FindComponent<UILabel>(transform, "NickNameLabel");
        point = AcGameObject.FindComponent<UILabel>(transform, "PointLabel");
        rankNumber = AcGameObject.FindComponent<UILabel>(transform, "RankIcon/RankNumLabel");
        spriteRankNumber = AcGameObject.FindComponent<UISprite>(transform, "RankIcon/RankNumSprite");
        spriteRank = AcGameObject.FindComponent<UISprite>(transform, "RankIcon");
        spriteFrame = AcGameObject.FindComponent<UISprite>(transform, "Frame");

        // Each string is an HTML colour in #RRGGBBAA form. In order they are the text colour,
        // gradient bottom, row background and frame.
        colorList.Add(Top100ItemColor.Create(0, "#FFFFFFFF", "#8C929BFF", "#151921FF", "#8C929BFF"));
        colorList.Add(Top100ItemColor.Create(1, "#E8DFA4FF", "#A7661FFF", "#2D2426FF", "#ECB64AFF"));
        colorList.Add(Top100ItemColor.Create(2, "#E1E8FBFF", "#66697DFF", "#2C2C35FF", "#979394FF"));
        colorList.Add(Top100ItemColor.Create(3, "#ECA088FF", "#A3554BFF", "#28292BFF", "#807D80FF"));
    }

    /// <summary>
    /// Lite league UI를 위한 설정 처리
    /// </summary>
    /// <param name="ranking"></param>
    /// <param name="isCurrentRanking">현재 리그 랭킹인지</param>
    public void SetLeagueTop100Info(Ranking ranking, bool isCurrentRanking)
    {
        // A null ranking leaves the row unchanged.
        if (ranking == null) return;

        bool isNormalRank = false;

        // Colours are applied before the rank checks: ranks 1 to 3 get their own set, and every
        // other rank, including 0, gets set 0.
        TryParseColor(ranking.rank);

        //처음 시작했거나 커스터마이징 복구시 
        if (ranking.rank == 0)
        {
            isNormalRank = false;
            spriteRank!.spriteName = "Lobby_League_Mark_0";
            rankNumber.text = "??";
        }
        else if (ranking.rank < standardNormalRank)
        {
            // Ranks 1 to 3 use a dedicated number sprite and mark. For example, rank 2 uses
            // "Lobby_League_Rank_2" and "Lobby_League_Mark_2", and the text label is hidden below.
            isNormalRank = true;
            spriteRankNumber!.spriteName = string.Format("Lobby_League_Rank_{0}", ranking.rank);
            spriteRank!.spriteName = string.Format("Lobby_League_Mark_{0}", ranking.rank);
        }
        else
        {
            isNormalRank = false;
            spriteRank!.spriteName = "Lobby_League_Mark_0";

            /// 현재 리그 Ranking
            if (isCurrentRanking)
            {
                // In the current ranking, the number is shown only when the league's enum value is
                // above LiteBronze_5; lower leagues show "??".
                if ((int)ranking.league > (int)League.LiteBronze_5)
                {
                    rankNumber.text = ranking.rank.ToString();
                }
                else
                {
                    rankNumber.text = "??";
                }
            }
            /// 상위 리그 or 나의기록의 동기화x Ranking
            else
            {
                rankNumber.text = ranking.rank.ToString();
            }
        }

        // Exactly one of the number sprite and the number text is visible.
        spriteRankNumber!.enabled = isNormalRank;
        rankNumber.enabled = isNormalRank == false;


        nickname.text = ranking.nickname;
        point.text = ranking.rankPoint.ToString();
    }

    /// <summary>
    /// My 랭킹일 경우 데이터 삽입
    /// </summary>
    /// <param name="ranking"></param>
    public void SetMyRankInfo(Ranking ranking)
    {
        // The placeholder rows use colour set 0. The fallback path applies colours again from the
        // real rank.
        TryParseColor(0);
        if (AcSingleton<AcPlayerInfo>.Instance.IsAssigningLeague)
        {
            spriteRank!.spriteName = "Lobby_League_Mark_0";
            nickname.text = ranking.nickname;
            rankNumber.text = "??";
            point.text = LocalizationDB.Dynamic("배치중입니다");
            spriteRankNumber!.enabled = false;
        }
        else if (AcSingleton<AcPlayerInfo>.Instance.p_user.league.IsHerbivoreLeague())
        {
            spriteRank!.spriteName = "Lobby_League_Mark_0";
            nickname.text = ranking.nickname;
            rankNumber.text = "??";
            point.text = LocalizationDB.Dynamic("초식 리그");
            spriteRankNumber!.enabled = false;
        }
        else
        {
            SetLeagueTop100Info(ranking, isCurrentRanking: true);
        }
    }

    /// <summary>
    /// 리그별 등위자 색상 타입에 따른 색상 변경
    /// </summary>
    /// <param name="number">등위</param>
    private void TryParseColor(int number)
    {
        if (colorList == null)
        {
            AcLogger.LogError("[Top100Item.TryParseColor] colorList is null");
        }

        Color colorDefault = Color.clear;
        Color colorGradient = Color.clear;
        Color bgColor = Color.clear;
        Color frameColor = Color.clear;

        // Maps the rank to a colour index: ranks 1 to 3 keep their value, and anything else (0, 4
        // and above, negatives) becomes 0. Example: rank 57 gives 0.
        int parseNum = false == (0 < number && number < 4) ? 0 : number;
        Top100ItemColor itemColor = colorList.Find(x => x.Index == parseNum);
        // With no matching entry, all four colours stay Color.clear.
        if (itemColor != null)
        {
            ColorUtility.TryParseHtmlString(itemColor.HighRankerColor, out colorDefault);
            ColorUtility.TryParseHtmlString(itemColor.HighRankerGradient, out colorGradient);
            ColorUtility.TryParseHtmlString(itemColor.HighRankerBgColor, out bgColor);
            ColorUtility.TryParseHtmlString(itemColor.HighRankerFrameColor, out frameColor);
        }

        SetColor(colorDefault, colorGradient, bgColor, frameColor);
    }

    /// <summary>
    /// 리그별 등위자 색상 타입에 따른 색상 변경
    /// </summary>
    private void SetColor(Color colorDefault, Color colorGradient, Color bgColor, Color frameColor)
    {
        // Nickname and point share the text colour and the gradient bottom, while the frame and
        // row background each take their own colour.
        nickname.color = colorDefault;
        point.color = colorDefault;
        spriteFrame.color = frameColor;
        spriteItem.color = bgColor;

        nickname.gradientBottom = colorGradient;
        point.gradientBottom = colorGradient;
    }
}

/// <summary>
/// Holds one colour set: an index compared against the mapped rank, plus four HTML colour strings.
/// </summary>
public class Top100ItemColor
{
    public int Index { get; set; }
    public string HighRankerColor { get; set; }
    public string HighRankerGradient { get; set; }
    public string HighRankerBgColor { get; set; }
    public string HighRankerFrameColor { get; set; }

    public Top100ItemColor(int index, string highRankerColor, string highRankerGradient, string highRankerBgColor, string highRankerFrameColor)
    {
        Index = index;
        HighRankerColor = highRankerColor;
        HighRankerGradient = highRankerGradient;
        HighRankerBgColor = highRankerBgColor;
        HighRankerFrameColor = highRankerFrameColor;
    }

    public static Top100ItemColor Create(int index, string highRankerColor, string highRankerGradient, string highRankerBgColor, string highRankerFrameColor)
    {
        Top100ItemColor result = new(index, highRankerColor, highRankerGradient, highRankerBgColor, highRankerFrameColor);
        if (result == null)
        {
            AcLogger.LogError("[Top100ItemColor] create failed");
            return null;
        }
        return result;
    }
}
