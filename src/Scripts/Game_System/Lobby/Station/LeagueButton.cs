/*
 * Shows the player's league badge: icon, level mark, name and points. The placement and promotion
 * states override parts of it. Awake finds the RP table and promotion label by child path when
 * they are not assigned.
 */
using UnityEngine;
using BlackSurvival.Model;

public class LeagueButton : MonoBehaviour
{
    public UITable tableRP;
    public UISprite leagueIcon;
    public UISprite leagueNumber;
    public UILabel leagueLabel;
    public UILabel leagueRP;
    public UILabel leaguePromotionRP;

    private void Awake()
    {
        if (tableRP == null)
        {
            tableRP = transform.Find("Table_RP").GetComponent<UITable>();
        }
        if (leaguePromotionRP == null)
        {
            leaguePromotionRP = tableRP.transform.Find("Label_PromotionRP").GetComponent<UILabel>();
        }
    }

    public void UpdateLeague(League league, int point, bool isAssigningLeague)
    {
        leaguePromotionRP.gameObject.SetActive(false);
        LeagueData leagueData = GameDB.league.Find(league);

        leagueNumber.gameObject.SetActive(!isAssigningLeague);

        // During placement the level mark is hidden, the icon is League.NONE's, and the text
        // counts games left out of 10; for example, 3 played gives 7.
        if (isAssigningLeague)
        {
            leagueIcon.spriteName = League.NONE.GetIconName();
            leagueNumber.spriteName = string.Empty;
            leagueLabel.text = LocalizationDB.Dynamic("배치중");
            leagueRP.text = LocalizationDB.StringFormat("{0}판 남음", 10 - AcSingleton<AcPlayerInfo>.Instance.p_carnivorousTenPlay);
            return;
        }
        leagueIcon.spriteName = league.GetIconName();
        leagueNumber.spriteName = leagueData.GetLevelMarkSprite();
        leagueLabel.text = leagueData.name;

        // The XP or RP prefix follows the user's own league, while the point conversion uses the
        // league argument.
        string leagueFormat = AcSingleton<AcPlayerInfo>.Instance.p_user.league.IsHerbivoreLeague() ? "XP : {0}" : "RP : {0}";
        leagueRP.text = string.Format(leagueFormat, GameDB.league.GetPointFromServer(!league.IsHerbivoreLeague(), point));
        // When promotion info exists, the label shows the promotion text and the points show the
        // total gained. The promotion label shows the next league's required points, or MAX for
        // DRAGON1.
        if (AcSingleton<AcPlayerInfo>.Instance.p_upgradeLeagueInfo != null)
        {
            leaguePromotionRP.gameObject.SetActive(true);

            LeagueData nextLeague = GameDB.league.Find(league.NextPromotionLeague());
            leagueLabel.text = LocalizationDB.Dynamic("Promotion_System_01");
            leagueRP.text = string.Format(leagueFormat, AcSingleton<AcPlayerInfo>.Instance.p_upgradeLeagueInfo.getTotalGainPoint); 

            if (league == League.DRAGON1)
            {
                leaguePromotionRP.text = "MAX";
            }
            else
            {
                leaguePromotionRP.text = string.Format("{0} : {1}RP", LocalizationDB.Dynamic("Promotion_Carnovire_Quest_RP"),
                 nextLeague.p_needUpgradePoint);
            }
            
        }

        // Lays the table out again after the promotion label may have changed. The placement
        // branch returns before reaching this.
        tableRP.Reposition();
    }
}
