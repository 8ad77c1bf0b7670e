using System.Collections.Generic;
using UnityEngine;

// 인기투표 시상 패널: 후보별 10일간 득표를 보여주고 1위를 발표한다.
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

    // 후보의 0일부터 VOTE_DAYS일까지 누적 득표
    public List<int> GetVoteResult(int idx)
    {
        List<int> result = new List<int>(VOTE_DAYS + 1);
        for (int day = 0; day <= VOTE_DAYS; day++)
        {
            result.Add((int)((long)champ_vote[idx] * day / VOTE_DAYS));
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
