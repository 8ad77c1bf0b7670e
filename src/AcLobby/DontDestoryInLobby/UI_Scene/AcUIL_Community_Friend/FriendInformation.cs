/*
 * Fields only, no behaviour: user number, nickname, league, rank points, researcher level and
 * title code, last login and added times.
 */
using System;
using BlackSurvival.Model;

// 친구(또는 추천 친구) 한 명
public class FriendInformation
{
    public long friendUserNum;
    public string nickname;
    public League league;
    public int rankPoint;
    public bool isBatch;
    public int researcherLv;
    public int researcherTitleCode;
    public DateTime lastLoginDtm;
    public DateTime addDtm;
}
