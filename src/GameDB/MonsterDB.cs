/*
 * Looks up wild animal rows by class number, with optional per-map variants. A map-specific lookup
 * falls back to the first row of that class on any map. Name and texture helpers always use that
 * map-independent first match.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// GameDB.monster: 야생 동물 (맵마다 따로).
/// </summary>
public class MonsterDB
{
    private readonly List<MonsterData> _monsters;

    public MonsterDB(List<MonsterData> monsters)
    {
        _monsters = monsters;
    }

    public MonsterData Find(int monsterClass, MapType mapType)
    {
        // If this map has no row for the class, the first row of the class from any map is
        // returned instead, and null only when the class is absent.
        return _monsters.Find(x => x.monsterClass == monsterClass && x.mapType == mapType) ?? Find(monsterClass);
    }

    public MonsterData Find(int monsterClass, PlayMode playMode)
    {
        return Find(monsterClass, playMode.GetMapType());
    }

    public List<MonsterData> FindClassAll(MapType mapType)
    {
        return _monsters.FindAll(x => x.mapType == mapType);
    }

    private MonsterData Find(int monsterClass)
    {
        // Takes the first row in list order regardless of map, so the name and textures below
        // ignore map variants.
        return _monsters.Find(x => x.monsterClass == monsterClass);
    }

    public string GetName(int monsterClass)
    {
        MonsterData data = Find(monsterClass);
        // An unknown class gives an empty name, while the texture getters give null.
        return data == null ? string.Empty : data.GetName();
    }

    public Texture2D GetFullTexture(int monsterClass)
    {
        MonsterData data = Find(monsterClass);
        return data == null ? null : data.GetFullTexture();
    }

    public Texture2D GetProfileTexture(int monsterClass)
    {
        MonsterData data = Find(monsterClass);
        return data == null ? null : data.GetProfileTexture();
    }
}
