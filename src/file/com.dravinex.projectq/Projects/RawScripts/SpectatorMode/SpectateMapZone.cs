/*
 * Binds one spectator map zone to three child components found by name, and forwards updates to
 * them. The children are the player marks, the zone field and the minimap icons. UpdatePlayer
 * caches the living players, and OnClick reads that cache to switch the spectated target. _Awake
 * must run before any other call, because every method uses the children it finds.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SpectateMapZone : MonoBehaviour
{
    [SerializeField]
    private MapFieldObject mapFieldObject;

    [SerializeField]
    private MiniMapIconZone mapIconZone;

    [SerializeField]
    private PlayerMapMark playerIcon;

    /// <summary>
    /// Taken from the optionNumber of the zone's ButtonProperty; stays 0 when the zone has none.
    /// </summary>
    private int fieldType = 0;
    public int FieldType
    {
        get { return this.fieldType; }
    }

    private ArchTweenButton button;
    /// <summary>
    /// Living players from the last UpdatePlayer call; null until then, so a click before the first
    /// update does nothing.
    /// </summary>
    private List<PlayerInformation> cachePlayers = null;

    /// <summary>
    /// Finds the children by path, which replaces any serialized references, and registers the
    /// click callback before it wakes each child.
    /// </summary>
    public void _Awake()
    {
        this.playerIcon = AcGameObject.FindComponent<PlayerMapMark>(this.transform, "PlayerMark");
        this.mapFieldObject = AcGameObject.FindComponent<MapFieldObject>(this.transform, "Zone");
        this.mapIconZone = AcGameObject.FindComponent<MiniMapIconZone>(this.transform, "MapIcons");

        var prop = this.mapFieldObject.GetComponent<ButtonProperty>();
        this.button = this.mapFieldObject.GetComponent<ArchTweenButton>();
        if(prop != null)
            this.fieldType = prop.optionNumber;

        this.button.SetClickCallback(new EventDelegate(OnClick));
        this.playerIcon._Awake();
        this.mapIconZone._Awake();
        this.mapFieldObject._Awake();
    }

    public void Reset()
    {
        this.mapIconZone.Reset();
    }

    public void UpdateMapField(MapInformation information)
    {
        this.mapFieldObject.SetupMapStatus(information.fieldStatus);
        this.mapIconZone.UpdateMonster(information.Monsters);
    }

    public void UpdatePlayer(List<PlayerInformation> players)
    {
        // Splits the list by isDead: living players get marks and become click candidates, while
        // dead ones go to a separate display.
        this.cachePlayers = players.FindAll(x => !x.isDead); 
        this.playerIcon.SetMark(this.cachePlayers);
        this.playerIcon.SetDeadPlayer(players.FindAll(x => x.isDead));
    }

    public void UpdateTrap(int itemCode)
    {
        if(itemCode == 0)
        {
            this.mapIconZone.SetTrap(0);
        }
        else
        {
            this.mapIconZone.SetTrap(itemCode);
        }
    }

    public void StartDeadEffect(int skinCode)
    {
        this.playerIcon.StartDeadEffect(skinCode);
    }

    public void ShowDeadPlayer(bool active)
    {
        this.playerIcon.ShowDeadPlayers(active);
    }

    public void ShowTrap(bool active)
    {
        this.mapIconZone.ShowTrap(active);
    }

    public void ShowMonster(bool active)
    {
        this.mapIconZone.ShowMonster(active);
    }

    public void PlayFieldSound(FieldSoundType type)
    {
        this.mapIconZone.ShowFieldSound(type);
    }

    public void PlayFieldStatusEffect(int skillId, float leftTime)
    {
        // The colour tween starts only for a skill id known to GameDB with time remaining; the
        // callback handed to the icon zone turns it off again in either case.
        if (GameDB.skill.Find(skillId) != null && leftTime > 0f)
        {
            this.mapFieldObject.EnableColorTween(true);
        }

        this.mapIconZone.SetFieldStatusEffect(skillId, leftTime, () =>
        {
            this.mapFieldObject.EnableColorTween(false);
        });
    }

    public void OnClick()
    {
        // Clicks are ignored unless the common spectate panel is in its DEFAULT state.
        if (Ingame_Panel<SpectateCommonUI>.inst.State != SpectateCommonUI.CurrentPanelState.DEFAULT)
            return;

        if(this.cachePlayers != null && this.cachePlayers.Count > 0)
        {
            // The integer Random.Range excludes its upper bound, so 3 cached players give index 0,
            // 1 or 2.
            var index = UnityEngine.Random.Range(0, this.cachePlayers.Count);
            Spectator.inst.context.ChangeTarget(this.cachePlayers[index].userNum, false);
            Ingame_Panel<SpectateCommonUI>.inst.OnClickToggle();
        }
    }
}
