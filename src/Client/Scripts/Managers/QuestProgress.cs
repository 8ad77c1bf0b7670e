using System;
using BlackSurvival.Model;

// 유저의 퀘스트 진행 상황
public class QuestProgress
{
    public long questProgressId;
    public int questId;
    public QuestRenewalType renewalType;
    public int progress;
    public bool cleared;
    public bool rewarded;
    public DateTime expireDtm;

    // 달성했지만 아직 보상을 받지 않음
    public bool IsComplete
    {
        get { return cleared && !rewarded; }
    }

    public DateTime getExpireDtmInUTC()
    {
        return expireDtm.ToUniversalTime();
    }

    public bool isExpired()
    {
        return expireDtm != default(DateTime) && expireDtm <= DateTime.Now;
    }

    public bool IsPaidApassQuest()
    {
        QuestData data = GameDB.quest.Find(questId);
        return data != null && data.questTarget == QuestTarget.AGLAIA_PAID;
    }

    // 정렬 순서: 보상 받을 것, 진행 중, 보상 받은 것
    public int GetCompareFactor()
    {
        if (IsComplete)
            return 0;
        return rewarded ? 2 : 1;
    }
}
