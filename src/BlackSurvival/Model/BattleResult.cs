/*
 * End-of-game result as received: rank, kills, league change and rewards. Each total reward comes
 * with its bonus parts alongside. The helpers subtract those parts to get the base gold and bear
 * points, and check for a final tournament win.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 게임 종료 시 받는 결과와 보상
    public class BattleResult
    {
        public int rank;
        public int showRank;
        public int playerCount;
        public int playerKillCount;
        public int monsterKillCount;
        public int assistKillCount;
        public bool hackingWin;

        public League beforeLeague;
        public League afterLeague;
        public int gainedRankPoint;
        public int boostBonusRankPoint;
        public bool startUpgradeLeague;
        public UpgradeLeagueInfo upgradeLeagueInfo;
        public bool isInMiniLeague;
        public int miniLeaguePoint;
        public int carnivBattleTenCount;

        public int gainedGold;
        public int boostBonusGold;
        public int bonusEventGold;
        public int normalBattleBonusGold;
        public int avatarBonusGold;
        public int leagueBonusGold;

        public int bearpoint;
        public int boostBonusBearpoint;
        public int bonusEventBearpoint;
        public int diaryBonusBearpoint;
        public int avatarBonusBearpoint;

        public int gainedGem;
        public int avatarBonusGem;
        public int expertResearchSupport;
        public bool enableExpertResearchSupport;

        public int beforeExp;
        public int gainedExp;
        public int boostExp;
        public int bonusEventCharacterExp;
        public int maxExp;
        public int beforeResearcherExp;
        public int researcherExp;
        public List<int> cleardDiaries;
        public bool? serverCheckTime;

        public bool tournamentFinalStage;
        public int tournamentBonusTP;
        public int tournamentKillBonusGem;
        public LeagueBorder tournamentleagueBorder;

        // 부스터, 이벤트 등 추가분을 뺀 기본 금화
        public int GetNomalReward_Gold()
        {
            // gainedGold already includes every bonus: 150 with boost 30, event 20, normal 0,
            // avatar 10, league 0 gives 90.
            return gainedGold - boostBonusGold - bonusEventGold - normalBattleBonusGold - avatarBonusGold - leagueBonusGold;
        }

        public int GetNormalReward_BearPoint()
        {
            // Same subtraction for bear points with their four bonus parts; for 100 with 20, 10,
            // 0, 5 the base is 65.
            return bearpoint - boostBonusBearpoint - bonusEventBearpoint - diaryBonusBearpoint - avatarBonusBearpoint;
        }

        public bool IsTournamentFinalWinner()
        {
            // True only on the final stage and at rank 1; rank 1 on an earlier stage is false.
            return tournamentFinalStage && rank == 1;
        }
    }
}
