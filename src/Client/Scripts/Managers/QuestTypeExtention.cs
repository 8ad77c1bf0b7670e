/*
 * Tests whether a quest renewal type equals QuestRenewalType.AGLAIA_PASS.
 */
using BlackSurvival.Model;

public static class QuestTypeExtention
{
    public static bool IsAglaiaPassQuest(QuestRenewalType renewalType)
    {
        return renewalType == QuestRenewalType.AGLAIA_PASS;
    }
}
