/*
 * Holds the signed-in player's account data, league standing and currencies. Both updateAsset
 * overloads overwrite the same eight currency fields from a server payload. getAssetValue reads
 * four of those fields back by AssetType. The last two methods hand off to League and to the skill
 * table.
 */
using System;

namespace BlackSurvival.Model
{
    // 로그인한 유저의 계정 정보와 재화
    public class User
    {
        public long userNum;
        public string nickname;
        public string watchword;
        public string lastword;
        public League league;
        public int leaguePoint;
        public int researcherExp;
        public int researcherTitleCode;
        public long activeCharacterNum;
        public int activatedPotentialSkillId;

        public int gem;
        public int gold;
        public int bearPoint;
        public int mileage;
        public int credit;
        public int experimentMemory;
        public int tournamentPoint;
        public int tournamentTicket;

        public bool todayWin;
        public bool todayHighRank;
        public bool newPostArrived;
        public bool receivePushMsg;
        public DateTime lastFreeBpRouletteDtm;

        // 재화 값을 받은 유저 정보로 갱신
        public void updateAsset(User user)
        {
            // Copies only the currencies. Nickname, league, points and flags on this object stay
            // as they were.
            gem = user.gem;
            gold = user.gold;
            bearPoint = user.bearPoint;
            mileage = user.mileage;
            credit = user.credit;
            experimentMemory = user.experimentMemory;
            tournamentPoint = user.tournamentPoint;
            tournamentTicket = user.tournamentTicket;
        }

        // 구매 결과로 받은 재화 값으로 갱신
        public void updateAsset(UserAsset asset)
        {
            // Assigns rather than adds, so balances become exactly the payload's values. A null
            // asset throws before any field changes.
            gem = asset.gem;
            gold = asset.gold;
            bearPoint = asset.bearPoint;
            mileage = asset.mileage;
            credit = asset.credit;
            experimentMemory = asset.experimentMemory;
            tournamentPoint = asset.tournamentPoint;
            tournamentTicket = asset.tournamentTicket;
        }

        public int getAssetValue(AssetType assetType)
        {
            // Mileage, credit, tournament points, tickets and any other type fall to default and
            // read as 0, the same as a real zero balance.
            switch (assetType)
            {
                case AssetType.GEM:
                    return gem;
                case AssetType.GOLD:
                    return gold;
                case AssetType.BEARPOINT:
                    return bearPoint;
                case AssetType.EXPERIMENT_MEMORY:
                    return experimentMemory;
                default:
                    return 0;
            }
        }

        public bool IsCarnivorousLeague()
        {
            // Any league that is not herbivore counts as carnivorous. A null league throws here.
            return !league.IsHerbivoreLeague();
        }

        public SkillData GetActivatedPotentialSkillData()
        {
            // Looks the skill up again on each call and caches nothing.
            return GameDB.skill.Find(activatedPotentialSkillId);
        }
    }
}
