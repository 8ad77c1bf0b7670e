/*
 * Holds one character's season statistics. The helpers derive rates from them and return 0 when
 * playCount is 0 instead of dividing by zero.
 */
using UnityEngine;

// 실험체 하나의 시즌 전적
public class BattleRecordDetail
{
    public int battleMode;
    public int characterClass;
    public int characterSkinType;
    public int playCount;
    public int winCount;
    public int totalPlayTime;
    public int playerKillCount;
    public int assistCount;
    public int deadCount;
    public int monsterKillCount;
    public int attackEnemyCount;
    public int findEnemyCount;
    public int playerHitDamage;
    public int searchCount;
    public int shiftFieldCount;
    public int topPlayerKillCount;
    public int topMonsterKillCount;
    public int topActiveSkillCombat;
    public int topActiveSkillField;
    public int topPlayerHitDamage;
    public int gainRankPoint;
    public float averageMastery;

    public float GetWinPercent()
    {
        // 3 wins in 12 games gives 25, as a percent.
        return playCount > 0 ? winCount * 100f / playCount : 0f;
    }

    public int GetAveragePlayTime()
    {
        // Integer division truncates, so 1000 over 3 games gives 333.
        return playCount > 0 ? totalPlayTime / playCount : 0;
    }

    public float GetKillPerGameValue()
    {
        return playCount > 0 ? (float)playerKillCount / playCount : 0f;
    }

    public string GetMaysteryRank()
    {
        // averageMastery is floored to a VeteranGrade value, so 2.7 maps to grade 2.
        return ((BlackSurvival.Model.VeteranGrade)Mathf.FloorToInt(averageMastery)).GetName();
    }
}
