/*
 * Finds quest rows by id and builds their type title and description labels from LocalizationDB
 * keys.
 */
using System.Collections.Generic;
using BlackSurvival.Model;

/// <summary>
/// GameDB.quest: 퀘스트.
/// </summary>
public class QuestDB
{
    private readonly List<QuestData> _quests;

    public QuestDB(List<QuestData> quests)
    {
        _quests = quests;
    }

    public QuestData Find(int questId)
    {
        return _quests.Find(x => x.id == questId);
    }

    public string GetQuestTypeTitle(QuestProgress progress)
    {
        QuestData data = Find(progress.questId);
        return data == null ? string.Empty : data.getQuestTypeTitle();
    }

    /// <summary>퀘스트 내용 ({0} 은 목표 수), withProgress 면 진행도를 붙인다.</summary>
    public string getQuestProgressLabel(QuestProgress progress, bool withProgress)
    {
        QuestData data = Find(progress.questId);
        if (data == null)
            return string.Empty;
        // The description key is "Quest/Desc/{id}", and the target count fills its {0}.
        string label = LocalizationDB.StringFormat("Quest/Desc/" + data.id, data.count);
        // With a count of 5 and progress of 2, this appends " (2/5)" to the label.
        return withProgress ? string.Format("{0} ({1}/{2})", label, progress.progress, data.count) : label;
    }
}
