/*
 * Drives the spectator minimap. Each SpectateMapZone under Map_Lumia shows the players, field
 * state, traps and monsters of its field type, read from Spectator.inst.context. Init must run
 * before the other methods because it fills lumiaMaps; UpdateStatus then pushes the current data
 * into every zone. The three Show methods toggle overlay flags and fall back to a localized
 * message box when a click finds nothing to show.
 */
using BlackSurvival.Model;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Spectator_Minimap : MonoBehaviour
{
    GameObject lumia;

    List<SpectateMapZone> lumiaMaps;

    /// <summary>
    /// Toggle flags for the corpse, trap and monster overlays. Each flips on every Show call that
    /// either finds something to show or finds the overlay already on.
    /// </summary>
    bool IsShowCorpse;

    bool isShowTrap;
    bool isShowMob;

    public void Reset()
    {
        lumiaMaps.ForEach((x) => x.Reset());
    }

    public void Init()
    {
        lumia = AcGameObject.FindChild(transform, "Map_Lumia");

        var horizonMaps = lumia.GetComponentsInChildren<SpectateMapZone>();

        if (horizonMaps != null)
        {
            lumiaMaps = horizonMaps.ToList();
            lumiaMaps.ForEach((x) => x._Awake());
        } 

        // The first refresh runs right after the zones are awake, so the map starts from the
        // current context data.
        UpdateStatus();

    }

    public void UpdateStatus()
    {
        foreach (var map in lumiaMaps)
        {
            List<PlayerInformation> playerInfo = Spectator.inst.context.AllPlayer.GetPlayers(map.FieldType);
            MapInformation mapInfo = Spectator.inst.context.MapInformation.GetFieldInformation(map.FieldType);

            if (playerInfo != null)
            {
                map.UpdatePlayer(playerInfo);
            }   

             
            if (mapInfo != null)
            {
                map.UpdateMapField(mapInfo);
            }   

            // FindTrap returning zero is treated as no trap in this zone, as the Exists checks
            // below test.
            var trap = Spectator.inst.context.MapInformation.FindTrap(map.FieldType);
            map.UpdateTrap(trap);
        }

        // When no zone has a trap any more, a trap overlay that is on is switched off on every
        // zone, so the flag does not stay on over an empty map. The monster check below does the
        // same.
        if(!lumiaMaps.Exists((x) => Spectator.inst.context.MapInformation.FindTrap(x.FieldType) != 0)){
            if (isShowTrap)
            {
                isShowTrap = false;
                lumiaMaps.ForEach((field) => field.ShowTrap(isShowTrap));
            }
        }

        if(!lumiaMaps.Exists((x) => Spectator.inst.context.MapInformation.ExistMonster(x.FieldType))){
            if (isShowMob)
            {
                isShowMob = false;
                lumiaMaps.ForEach((field) => field.ShowMonster(isShowMob));
            }
        }

    }

    /// <summany>
    /// 드론 사망 처리
    /// </summany>
    /// <param name="userNum">Dead drone user number.</param>
    public void PlayerIsDead(long userNum)
    {
        // Skipped while the minimap is hidden, so no death effect is started on an inactive map.
        if (!gameObject.activeInHierarchy)
            return;

        var info = Spectator.inst.context.AllPlayer.GetPlayer(userNum);

        if (info != null)
        {
            // The effect plays on the zone of the player's recorded current field, using the
            // player's skin type.
            var field = lumiaMaps.Find((x) => x.FieldType == info.currentFieldType);
            if (field != null)
            {
                field.StartDeadEffect(info.skinType);
            }
        }
    }
    
    /// <summany>
    /// 필드 사운드를 플레이합니다.
    /// </summany>
    public void PlayFieldSound(int fieldType, FieldSoundType type)
    {
        var zone = lumiaMaps.Find((x) => x.FieldType == fieldType);
        if(zone != null)
        {
            zone.PlayFieldSound(type);
        }
    }

    public void PlayFieldStatusEffect(int fieldType, int skillId, float leftTime)
    {
        var zone = lumiaMaps.Find((x) => x.FieldType == fieldType);
        if (zone != null)
        {
            zone.PlayFieldStatusEffect(skillId, leftTime);
        }
    }

    /// <summany>
    /// 사망 드론을 표시합니다.
    /// </summany>
    public void ShowDeadPlayers(bool click)
    {
        if (Spectator.inst != null && Spectator.inst.context != null)
        {
            // Proceeds when at least one player is dead, or when corpses are already shown so the
            // overlay can still be turned off. For example, 8 players with 8 alive and the flag
            // off falls through to the message.
            if (Spectator.inst.context.GetAliveCount() < Spectator.inst.context.AllPlayer.playerList.Count || IsShowCorpse)
            {
                IsShowCorpse = !IsShowCorpse;
                lumiaMaps.ForEach((field) => field.ShowDeadPlayer(true));
                return;
            }
        }

        // The message box appears only for a user click, and only when nothing was toggled.
        if (click)
        {
            Ingame_Panel<SpectateCommonUI>.inst.ShowMessageBox(LocalizationDB.Dynamic("SB_OM_007"));
        }
    }

    /// <summany>
    /// 함정을 표시합니다.
    /// </summany>
    public void ShowTrap(bool click)
    {
        if (Spectator.inst != null && Spectator.inst.context != null)
        {
            if (lumiaMaps.Exists((x) => Spectator.inst.context.MapInformation.FindTrap(x.FieldType) != 0) || isShowTrap)
            {
                isShowTrap = !isShowTrap;
                lumiaMaps.ForEach((field) => field.ShowTrap(true));
                return;
            }
        }

        if (click)
        {
            Ingame_Panel<SpectateCommonUI>.inst.ShowMessageBox(LocalizationDB.Dynamic("SB_OM_006"));
        }
    }

    /// <summany>
    /// 몬스터를 표시합니다.
    /// </summany>
    public void ShowMonster(bool click)
    {
        if (Spectator.inst != null && Spectator.inst.context != null)
        {
            if (lumiaMaps.Exists((x) => Spectator.inst.context.MapInformation.ExistMonster(x.FieldType)) || isShowMob)
            {
                isShowMob = !isShowMob;
                lumiaMaps.ForEach((field) => field.ShowMonster(true));
                return;
            }
        }

        if (click)
        {
            Ingame_Panel<SpectateCommonUI>.inst.ShowMessageBox(LocalizationDB.Dynamic("SB_OM_008"));
        }
    }

}
