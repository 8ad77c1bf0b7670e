/*
 * Shows the popularity-vote award for a finished voting season. Open creates the award UI and
 * requests the season's results. On success it passes them to SetData; on error it only logs.
 * SetData picks the top candidates from the final day's ranks and stores each one's final count
 * and place. It also builds the day-by-day series for the leader and starts the animation of each
 * Award_Character child. GetVoteResult turns the server rows into a cumulative series, and the
 * remaining methods let the character views write counts, labels and animation states back.
 */
using System.Collections.Generic;
using System.Linq;
using BlackSurvival.Model;
using UnityEngine;

// 인기투표 시상 패널: 후보별 10일간 득표를 보여주고 1위를 발표한다. 로비에 들어왔을 때 투표가 끝난 시즌이면 열린다.
public class Award_Master : Lobby_Panel<Award_Master>
{
    private const int VOTE_DAYS = 10;

    public int[] champ_award = new int[3];
    public int[] champ_vote = new int[3];
    public int[] kingvote = new int[VOTE_DAYS + 1];
    public float duration = 1f;
    public int days = 1;
    public string firstAwardObjName;
    public UILabel[] voteLabels;

    // 서버의 후보(캐릭터)별 날짜(phaseDetail)별 누적 득표, 순위순 후보
    private List<VoteCharacterRank> _voteRanks = new List<VoteCharacterRank>();
    private List<int> _candidates = new List<int>();

    public class VoteResultList
    {
        public List<VoteCharacterRank> voteRanks;
    }

    // 끝난 투표 시즌의 득표를 서버에서 받아 시상을 시작한다.
    public static void Open(VotePhase votePhase)
    {
        AcSingleton<AcUIManager>.Instance.CreateUI(Camera.main.transform, "UIL_Award");
        RequestDelegate.request<VoteResultList>(Neptune.Http.HttpRequestFactory.Get(ApiConstants.Url("/vote/result/{0}", votePhase.seasonNum)), (err, res) =>
        {
            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }
            inst.SetData(res.voteRanks);
        });
    }

    public void SetData(List<VoteCharacterRank> voteRanks)
    {
        _voteRanks = voteRanks;
        // Takes the rows for the last day, sorts them by rank and keeps as many as champ_vote has
        // slots (3), in rank order.
        _candidates = voteRanks.Where(x => x.phaseDetail == VOTE_DAYS).OrderBy(x => x.rank).Take(champ_vote.Length).Select(x => x.characterClass).ToList();
        for (int i = 0; i < _candidates.Count; i++)
        {
            // The final-day count; champ_award stores the place, starting at 1.
            champ_vote[i] = GetVoteResult(i)[VOTE_DAYS];
            champ_award[i] = i + 1;
        }
        // The full series of the first-placed candidate, with VOTE_DAYS + 1 entries.
        kingvote = GetVoteResult(0).ToArray();
        List<Award_Character> characters = GetComponentsInChildren<Award_Character>(true).ToList();
        // The first Award_Character found among the children marks the first-place object.
        firstAwardObjName = characters[0].name;
        open();
        // Stops at whichever is shorter, the candidate list or the character views.
        for (int i = 0; i < _candidates.Count && i < characters.Count; i++)
        {
            characters[i].SetData(i);
            characters[i].startvote();
        }
    }

    // 후보의 0일부터 VOTE_DAYS일까지 누적 득표 (서버가 알려준 날짜별 득표, 없는 날은 전날 그대로)
    public List<int> GetVoteResult(int idx)
    {
        // Day 0 starts at 0, so the list always has VOTE_DAYS + 1 entries.
        List<int> result = new List<int>(VOTE_DAYS + 1) { 0 };
        for (int day = 1; day <= VOTE_DAYS; day++)
        {
            VoteCharacterRank rank = _voteRanks.Find(x => x.characterClass == _candidates[idx] && x.phaseDetail == day);
            // A day with no row repeats the day before. With 5 votes on day 1, no row on day 2 and
            // 12 on day 3, the series begins 0, 5, 5, 12.
            result.Add(rank == null ? result[day - 1] : rank.voteCount);
        }
        return result;
    }

    public bool IsEqualFor1stAwardObjName(string objName)
    {
        return objName == firstAwardObjName;
    }

    public void SetVote(int idx, int vote)
    {
        champ_vote[idx] = vote;
    }

    public void UpdateAwardVoteLabel(int idx, int vote)
    {
        UpdateAwardVoteLabel_Simple(idx, vote.ToString());
    }

    public void UpdateAwardVoteLabel_Simple(int idx, string vote)
    {
        voteLabels[idx].text = vote;
    }

    public void PlayAnimation(string stateName)
    {
        GetComponent<Animator>().Play(stateName);
    }
}
