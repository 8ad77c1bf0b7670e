using BlackSurvival.Model;

// 퀘스트 테이블의 한 줄 (GameDB.quest)
public class QuestData
{
    public int questId;
    public int groupId;
    public QuestGroupName questGroupName;
    public QuestTarget questTarget;
    public QuestDifficulty questDifficulty;
    public QuestScenetype questScenetype;
    public int count;
    public Goods rewardGoods;

    public string getQuestTypeTitle()
    {
        return LocalizationDB.StringFormat(string.Format("Quest/Title/{0}", questId), count);
    }
}
