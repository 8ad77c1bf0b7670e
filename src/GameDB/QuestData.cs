using BlackSurvival.Model;

/// <summary>
/// 퀘스트 (GameDB quest 테이블의 한 행). 글은 LocalizationDB 의 Quest/... 키.
/// </summary>
public class QuestData
{
    public int id;
    public int groupId;
    public QuestGroupName questGroupName;
    public int count;
    public QuestDifficulty questDifficulty;
    public QuestScenetype questScenetype;
    public QuestTarget questTarget;
    public Goods rewardGoods;

    public string getQuestTypeTitle()
    {
        return LocalizationDB.Dynamic("Quest/Type/" + questScenetype);
    }
}
