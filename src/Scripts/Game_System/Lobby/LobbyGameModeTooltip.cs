/*
 * Builds the game-mode tooltip. SetSummary hides every pooled row, collects text entries for the
 * given play mode and league, and SortEntries stacks them downwards and sizes the background to
 * fit. Rows come from the fixed summaries array, so entries beyond its length are dropped.
 * Tutorial and friend modes add no entries, which SortEntries logs, leaving all rows hidden.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using BlackSurvival.Model;

public class LobbyGameModeTooltip : MonoBehaviour
{
    public LobbyGameModeTootipEntry[] summaries;
    public UISprite background;
    public Transform transSummaries;

    private const float Entry_Margin_Y = 25F;

    private void Awake()
    {
        if (summaries == null || summaries.Length < 1)
        {
            AcLogger.LogError("[SetSummary] does not exist summaries");
        }
    }

    /// <summary>
    /// Every row starts hidden so rows left from a longer earlier summary do not stay visible.
    /// </summary>
    private void Init()
    {
        for (int i = 0; i < summaries.Length; i++)
        {
            summaries[i].gameObject.SetActive(false);
        }
    }

    public void SetSummary(PlayMode mode, League league, bool isFreeTrial)
    {
        Init();
        List<LobbyGameModeTootipEntry.SummaryEntry> entries 
            = new List<LobbyGameModeTootipEntry.SummaryEntry>();

        switch (mode)
        {
            case PlayMode.NORMAL:
                // Normal mode adds one Mode row per difficulty, with name and mode description
                // joined by a colon and the league description as sub text.
                NormalMatchingMode[] difficulties = league.GetDifficulty();
                if (difficulties == null || difficulties.Length < 1)
                {
                    AcLogger.LogError("[SetSummary] does not exist difficulties");
                    return;
                }

                for (int i = 0; i < difficulties.Length; i++)
                {
                    entries.Add(new LobbyGameModeTootipEntry.SummaryEntry
                    {
                        entryType = LobbyGameModeTootipEntry.SummaryEntryType.Mode,
                        mainText = string.Format("{0}: {1}", difficulties[i].GetName(), difficulties[i].GetModeDesc()),
                        subText = difficulties[i].GetLeagueDesc(),
                        topMarginY = Entry_Margin_Y
                    });
                }

                // Herbivore leagues with at least two difficulties add a reward row about the
                // second one. The color code is passed as the second format argument.
                if (league.IsHerbivoreLeague() && difficulties.Length > 1)
                {
                    var extraReward = difficulties[1];
                    entries.Add(new LobbyGameModeTootipEntry.SummaryEntry
                    {
                        entryType = LobbyGameModeTootipEntry.SummaryEntryType.Reward,
                        mainText = LocalizationDB.StringFormat("{0} 입장시\\n금화 [{1}]50%[-] 추가 지급\\n경험치 [{1}]30%[-] 추가 지급", extraReward.GetName(), 
                        "eb3d3e"),
                        subText = "", topMarginY = Entry_Margin_Y
                    });
                }

                // The free-trial notice is added only when isFreeTrial is true.
                if (isFreeTrial == false)
                {
                    break;
                }

                entries.Add(new LobbyGameModeTootipEntry.SummaryEntry
                {
                    entryType = LobbyGameModeTootipEntry.SummaryEntryType.Noraml,
                    mainText = LocalizationDB.Dynamic("무료 체험 캐릭터는\\n최고등급으로 출전됩니다."), subText = "",
                    topMarginY = Entry_Margin_Y
                });

                break;
            case PlayMode.TUTORIAL:
            case PlayMode.FRIEND:
                break;
            case PlayMode.TOURNURMENT:
                entries.Add(new LobbyGameModeTootipEntry.SummaryEntry
                {
                    entryType = LobbyGameModeTootipEntry.SummaryEntryType.Mode,
                    mainText = LocalizationDB.Dynamic("TOURNAMENT_TOOLTIP_03"),
                    topMarginY = Entry_Margin_Y
                });
                break;
        }

        SortEntries(entries);
    }

    /// <summary>
    /// Y grows more negative as rows are placed: each row moves down by its top margin, is
    /// positioned, then moves down by the height SetText returns. For example, rows of height 40
    /// and 30 sit at -25 and -90, the total ends at -120, and the background becomes 120 + 25 = 145
    /// high.
    /// </summary>
    private void SortEntries(List<LobbyGameModeTootipEntry.SummaryEntry> entries)
    {
        if (entries == null || entries.Count < 1 )
        {
            AcLogger.LogError("[SortEntries] does not exist entries");
            return;
        }

        float Tooltip_Height = 0;
        int entryCount = entries == null ? 0 : entries.Count;
        // Never uses more entries than there are rows.
        entryCount = Mathf.Min(entryCount, summaries.Length);

        for (int i = 0; i < entryCount; i++)
        {
            Tooltip_Height -= entries[i].topMarginY;
            summaries[i].gameObject.SetActive(true);
            summaries[i].SetPosition(Tooltip_Height);
            Tooltip_Height -= summaries[i].SetText(entries[i].entryType, entries[i].mainText, entries[i].subText);
        }

        int height = (int)Mathf.Abs(Tooltip_Height) + (int)Entry_Margin_Y;
        background.SetDimensions(background.width, (int)height);
        // Lifts the row container by one margin, which offsets the first row's top margin.
        transSummaries.localPosition = new Vector3(transSummaries.localPosition.x, Entry_Margin_Y);
    }
}
