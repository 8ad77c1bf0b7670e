/*
 * MapInformation tracks one map area's status, the flag passed with it, the monsters present, and
 * how many traps of each item code lie there. Monsters are kept without duplicates. Traps are
 * counted per code, so a code disappears only when its last trap is removed. GetHighGradeTrap
 * picks which trap to display.
 */
using BlackSurvival.Model;
using BlackSurvival.Model.Spectator;
using System.Collections.Generic;
using System.Linq;

public class MapInformation
{
    private Dictionary<int, int> traps;
    private List<int> monsters;
    public FieldStatus fieldStatus;
    public bool isWillForever;

    public MapInformation(FieldStatus status, bool isWillForever)
    {
        this.traps = new Dictionary<int, int>();
        this.monsters = new List<int>();
        this.fieldStatus = status;
        this.isWillForever = isWillForever;
    }

    public int MonsterCount { get { return monsters.Count; } }

    public void AddMonster(int monster)
    {
        if (monsters.Contains(monster))
            return;
        monsters.Add(monster);
    }

    public void RemoveMonster(int monster)
    {
        if (monsters.Contains(monster))
        {
            monsters.RemoveAll(x => x == monster);
        }
    }

    public void RemoveMonsterAll()
    {
        if (monsters.Contains((int)AcE_AGENT_TYPE.INVINCIBLE_MONSTER))
        {
            // The invincible monster survives a full clear, and every other id is removed.
            monsters.RemoveAll(x => x != (int)AcE_AGENT_TYPE.INVINCIBLE_MONSTER);
        }
        else
        {
            monsters.Clear();
        }
    }

    public void AddTrap(int itemCode)
    {
        if (this.traps.ContainsKey(itemCode))
        {
            traps[itemCode]++;
        }
        else
        {
            traps.Add(itemCode, 1);
        }
    }
    
    public void RemoveTrap(int itemCode)
    {
        if (traps.ContainsKey(itemCode))
        {
            // A count of 2 drops to 1, and a count of 1 removes the key. Removing an unknown code
            // only logs an error.
            if (traps[itemCode] > 1)
            {
                this.traps[itemCode]--;
            }
            else
            {
                this.traps.Remove(itemCode);
            }
        }
        else
        {
            AcLogger.LogError("해당 트랩({0})이 필드에 없다고 합니다.", itemCode);
        }
    }

    public int GetHighGradeTrap()
    {
        if (traps != null && traps.Count > 0)
        {
            var keyList = this.traps.Keys.ToList();
            keyList.Sort(this.TrapSort);
            return keyList[0];
        }

        // Returns 0 when there are no traps, the same value MiniMapIconZone.SetTrap treats as no
        // trap.
        return 0;
    }

    private int TrapSort(int x, int y)
    {
        var xData = GameDB.item.Find(x);
        var yData = GameDB.item.Find(y);
        if (xData != null && yData != null && xData.itemGrade != yData.itemGrade)
        {
            // Higher grade sorts first, so grade 5 comes before grade 3. Equal grades, or items
            // missing from GameDB, fall back to the lower item code first.
            return yData.itemGrade.CompareTo(xData.itemGrade);
        }

        return x.CompareTo(y);
    }

    public List<int> Monsters
    {
        get { return monsters; }
    }
}
