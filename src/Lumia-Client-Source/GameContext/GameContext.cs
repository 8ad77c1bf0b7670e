/*
 * Keeps the client's picture of one match: the play mode, day or night, the banned and warning
 * field lists, per-field minimap data in FieldInformation, and what is known about each enemy. The
 * two-argument constructor creates the collections and calls Update, which copies the scalar
 * settings and then rebuilds enemies and fields from MyInfoData. Location and skill results write
 * flags into each field's MiniMapData, and IsEnableIcon reads those flags back per icon type. Most
 * mutators then notify eventManager so the UI can redraw. ScenarioGameContext builds the same
 * collections without MyInfoData and lets statuses be set directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BlackSurvival.Model;
using EnemyInfomation = BlackSurvival.Model.EnemyInfomation;

/// <summary>
/// The only member of the interface is the observer flag.
/// </summary>
public interface IGameContext
{
    bool ExistObserver
    { 
        get;
        set;
    }
}

public class GameContext : IGameContext
{
    public enum IngameStatus
    {
        None,
        Idle,
        Searching,
        Battle,
        FieldCasting,       // 필드 선점중
        WaitingResponse,    // 인게임 프로세스 응답 기다리는 중
    }

    /// <summary>
    /// Update overwrites this from myInfoData.observerRoom each time it runs.
    /// </summary>
    public bool ExistObserver { get; set; }

    /// <summary>
    /// Every UI notification in this class goes through this manager. The parameterless constructor
    /// leaves it unset, so a subclass using that constructor has to assign it before any notifying
    /// method runs.
    /// </summary>
    public IngameEventManager eventManager;

    /// <summary>
    /// The starting value of 15 lasts only until Update replaces it with myInfoData.memoryItemSize.
    /// </summary>
    protected int maxMemoryItemCount = 15;
    protected AllEnemyInfomation allEnemyInfos;
    protected FieldInformation fieldInformation;
    
    List<MapIconType> currentMapIconList;
    public IngameStatus gameStatus = IngameStatus.None;

    /// <summary>
    /// This holds the field codes that are currently banned. SetFieldInfo stores the caller's list
    /// reference rather than a copy, so this list and the caller's list can be the same object.
    /// </summary>
    protected List<int> restrictedFieldTypes;
    /// <summary>
    /// This holds the field codes that are warned and about to be banned. It follows the same
    /// reference rules as restrictedFieldTypes.
    /// </summary>
    protected List<int> reservedRestrictFieldTypes;
    protected bool isNight;
    /// <summary>
    /// The mode is stored as a raw int, and the PlayMode property casts it back to the enum.
    /// </summary>
    protected int mode;
    protected bool isChatRestricted;
    protected int restrictionFieldStep;
    /// <summary>
    /// InitField recomputes this from the ban lists, and SetIsOpenLab can change it later.
    /// </summary>
    private bool isOpenLab;
    protected MapType mapType;

    /// For Scenario.
    public GameContext()
    {
        // The collections stay null here, so a subclass must create them before calling anything
        // that touches fields or enemies.
        allEnemyInfos = null;
        fieldInformation = null;
    }

    /// <summary>
    /// The collections must exist before Update runs, because Update goes on to InitField and
    /// ResetFieldInformation, which use them straight away.
    /// </summary>
    public GameContext(IngameEventManager eventManager, MyInfoData myInfoData)
    {
        this.eventManager = eventManager;

        allEnemyInfos = new AllEnemyInfomation();
        fieldInformation = new FieldInformation();
        restrictedFieldTypes = new List<int>();
        reservedRestrictFieldTypes = new List<int>();
        currentMapIconList = new List<MapIconType>();

        Update(myInfoData);
    }

    /// <summary>
    /// The scalar settings, including mapType, are set before InitField because
    /// ResetFieldInformation looks up the map's fields by mapType. Calling this again re-stores
    /// every enemy and resets every field to Normal before the lists are applied.
    /// </summary>
    public virtual void Update(MyInfoData myInfoData)
    {
        isNight = myInfoData.isNight;
        mode = myInfoData.mode;
        maxMemoryItemCount = myInfoData.memoryItemSize;
        isChatRestricted = myInfoData.GetChatRestricted();
        restrictionFieldStep = myInfoData.restrictionFieldStep;
        // Update always sets the map to LUMIA, so GetReopenFieldStep returns 6 unless something
        // else changes mapType.
        mapType = MapType.LUMIA;
        ExistObserver = myInfoData.observerRoom;

        InitAllEnemy(myInfoData);
        InitField(myInfoData);
    }

    public PlayMode PlayMode => (PlayMode)mode;

    public AllEnemyInfomation allEnemyInfomation => allEnemyInfos;
    public FieldInformation fieldInfo => fieldInformation;

    public int MaxMemoryItemCount => maxMemoryItemCount;
    public bool IsChatRestricted => isChatRestricted;
    public bool IsNight => isNight;
    public int GetRestrictionFieldStep => restrictionFieldStep;
    public bool IsOpenLab => isOpenLab;
    public MapType GetMapType => mapType;
    /// <summary>
    /// This returns 4 on the SEOUL map and 6 on any other map.
    /// </summary>
    public int GetReopenFieldStep => (mapType == MapType.SEOUL) ? 4 : 6;

    /// <summary>
    /// The value is stored before the event fires, so listeners that read IsNight see the new
    /// value.
    /// </summary>
    public void SetNight(bool isNight)
    {
        this.isNight = isNight;
        eventManager.DayAndNightUpdated(isNight);
    }

    /// <summary>
    /// The lab announcement plays with 0 as its second argument when the lab opens and 1 when it
    /// closes. It plays every time this is called, even if the value has not changed.
    /// </summary>
    public void SetIsOpenLab(bool isOpen)
    {
        isOpenLab = isOpen;
        if (isOpenLab)
            AcSingleton<AcSoundManager>.Instance.PlayIngameAnnounce(AcE_ANNOUNCE_VOICE_TYPE.alarm_lab, 0);
        else
            AcSingleton<AcSoundManager>.Instance.PlayIngameAnnounce(AcE_ANNOUNCE_VOICE_TYPE.alarm_lab, 1);
    }

    /// <summary>
    /// The duration comes from the GameDB field table, using the current mode and the current
    /// restriction step.
    /// </summary>
    public int GetRestrictFieldDuration()
    {
        return GameDB.fieldType.GetRestrcitFieldDuration(PlayMode, restrictionFieldStep);
    }

    /// <summary>
    /// Every map field from GameDB, queried with false as the second argument, is reset to Normal
    /// with a remaining count of 0. Nothing is sent to eventManager here. The lists may be the ones
    /// handed to SetFieldInfo, so clearing them also empties those caller lists.
    /// </summary>
    public void ResetFieldInformation()
    {
        if (fieldInformation.fieldInfos != null)
        {
            restrictedFieldTypes.Clear();
            reservedRestrictFieldTypes.Clear();
        }

        List<FieldTypeData> list = GameDB.fieldType.FindAll(mapType, false);

        for (int i = 0; i < list.Count; i++)
        {
            fieldInformation.SetFieldInfo(list[i].code, FieldStatus.Normal, 0);
        }
    }

    /// <summary>
    /// The order matters. The reset first creates an entry for every field, and only then can
    /// SetFieldInfo loop over those keys and SetFieldStatus index a field directly.
    /// </summary>
    public void InitField(MyInfoData myInfoData)
    {
        // 전체 맵 데이터 초기화
        ResetFieldInformation();

        // 데이터 변동될때마다 갱신해줌?
        SetFieldInfo(myInfoData.restrictedFieldTypes, myInfoData.willRestrictFieldTypes, myInfoData.remainRestrictionCounts, myInfoData.restrictionFieldStep);

        // 초기 상태 롱코트인지, 4/6/4/6/8/8....
        SetFieldStatus(myInfoData.fieldType, myInfoData.fieldStatusSet);

        // The lab flag starts false and stays false when either list from the server is null.
        isOpenLab = false;

        // 실험실 개방여부, 클라 INIT 시 먼저 파싱
        if (myInfoData.willRestrictFieldTypes != null && myInfoData.restrictedFieldTypes != null)
        {
            // The lab counts as open when field code 11 is in the warning list or is missing from
            // the banned list. For example, banned [3, 11] with warning [] gives false, while
            // banned [3] with warning [] gives true.
            if (myInfoData.willRestrictFieldTypes.Contains(11) || !myInfoData.restrictedFieldTypes.Contains(11))
                isOpenLab = true;
        }
    }

    public bool IsRestrictedField(int fieldType)
    {
        return restrictedFieldTypes.Contains(fieldType);
    }

    public bool IsWarningField(int fieldType)
    {
        return reservedRestrictFieldTypes.Contains(fieldType);
    }

    /// <summary>
    /// This returns the live list, so a caller that changes it also changes what IsRestrictedField
    /// sees.
    /// </summary>
    public List<int> GetRestrictedFieldTypes()
    {
        return restrictedFieldTypes;
    }

    /// <summary>
    /// This also returns the live list, which IsWarningField and the placement queries read.
    /// </summary>
    public List<int> GetWarningFieldTypes()
    {
        return reservedRestrictFieldTypes;
    }

    /// <summary>
    /// A null list argument keeps the previous list, while the step is always replaced.
    /// UpdateRestrictedField fires before the per-field statuses are recomputed, and UpdateField
    /// fires after. Ban wins over PreBan, and a field missing from remainRestrictionCounts gets a
    /// count of 0. For example, banned [2], warning [2, 5] and counts {5: 1} give field 2 Ban with
    /// 0, field 5 PreBan with 1, and every other field Normal.
    /// </summary>
    public void SetFieldInfo(List<int> restrictedFieldTypes, List<int> warningFieldType, Dictionary<int, int> remainRestrictionCounts, int restrictionFieldStep)
    {
        this.restrictionFieldStep = restrictionFieldStep;

        if (restrictedFieldTypes != null) this.restrictedFieldTypes = restrictedFieldTypes;
        if (warningFieldType != null) reservedRestrictFieldTypes = warningFieldType;

        eventManager.UpdateRestrictedField(this.restrictedFieldTypes, this.reservedRestrictFieldTypes);

        foreach (var key in fieldInformation.fieldInfos)
        {
            int remainRestrictionCount = 0;

            if (remainRestrictionCounts != null && remainRestrictionCounts.ContainsKey(key.Key))
                remainRestrictionCount = remainRestrictionCounts[key.Key];

            if (this.restrictedFieldTypes == null && reservedRestrictFieldTypes == null)
                fieldInformation.SetFieldInfo(key.Key, FieldStatus.Normal, remainRestrictionCount);
            else if (this.restrictedFieldTypes != null && this.restrictedFieldTypes.Contains(key.Key))
                fieldInformation.SetFieldInfo(key.Key, FieldStatus.Ban, remainRestrictionCount);
            else if (reservedRestrictFieldTypes != null && reservedRestrictFieldTypes.Contains(key.Key))
                fieldInformation.SetFieldInfo(key.Key, FieldStatus.PreBan, remainRestrictionCount);
            else
                fieldInformation.SetFieldInfo(key.Key, FieldStatus.Normal, remainRestrictionCount);
        }

        eventManager.UpdateField();
    }

    /// <summary>
    /// In the base class this does nothing. ScenarioGameContext overrides it to write the status
    /// directly.
    /// </summary>
    public virtual void SetFieldInfo(int type, FieldStatus status) { }

    // 안드로이드 런처 문제 시 int형으로 복구
    private void SetFieldStatus(int fieldType, List<FieldStatusSet> statusSet)
    {
        if (statusSet == null || statusSet.Count <= 0) return;

        foreach(var set in statusSet)
        {
            fieldInformation.fieldInfos[fieldType].InitFieldStatusSet(set);
        }
    }

    /// <summary>
    /// This returns false for an unknown field, so it is safe to call before indexing fieldInfos.
    /// </summary>
    public bool IsSameFieldStatus(int _Field, FieldStatus status)
    {
        if (fieldInformation.fieldInfos.ContainsKey(_Field) && fieldInformation.fieldInfos[_Field].status == status)
            return true;
        else
            return false;
    }



    /// <summary>
    /// Each non-null part goes to its own handler, and a null part leaves that kind of data exactly
    /// as it was. Enemy positions go straight to the minimap panel and are not stored here. Icons
    /// are refreshed once at the end instead of once per handler.
    /// </summary>
    public void UpdateEverythingLocations(EverythingLocation location)
    {
        if (location.publicLocation != null)
            EnablePublicIcon(location.publicLocation);

        if (location.corpseLocation != null)
            EnableMinimapAzael(location.corpseLocation);

        if (location.monsterLocation != null)
            EnableMinimapSuperEye(location.monsterLocation);

        if (location.enemyInformations != null)
        {
            Ingame_Panel<Ingame_MiniMap>.inst.SetAiPosition(location.enemyInformations);
        }

        if (location.fieldTypeAndTimeTrailStatus != null)
            SetMinimapTimeTrail(location.fieldTypeAndTimeTrailStatus);

        if (location.fieldTypeAndCharacterCount != null)
            UseFieldRader(location.fieldTypeAndCharacterCount);

        if (location.monsterClassAndFieldType != null)
            ViewMonsterLocationByTeam(location.monsterClassAndFieldType);

        if (location.artisticMaterial != null)
            EnableTorso(location.artisticMaterial);

        if (location.hideAndSeekPlaces != null)
            EnableMinimapHideAndSeek(location.hideAndSeekPlaces);
        if (location.installedDoll != null)
            EnabledMinimapInstalledDoll(location.installedDoll);

        eventManager.UpdateFieldIcons(0f);
    }

    // 공용스킬 각각의 인식하는 위치는 다르나 미니맵에 아이콘을 게시하는 방식이 같아 하나의 함수로 통합하여 표시
    public void EnablePublicIcon(List<FieldTypeStatus> locations)
    {
        // A null list returns before the reset below, so the old zone flags stay set.
        if (locations == null) return;
        // For a non-null list, even an empty one, the four zone flags are cleared on every field
        // first, so only the zones in this call remain.
        foreach (int key in fieldInformation.fieldInfos.Keys)
        {
            fieldInformation.fieldInfos[key].peaceZone = false;
            fieldInformation.fieldInfos[key].noItemSearchZone = false;
            fieldInformation.fieldInfos[key].burnZone = false;
            fieldInformation.fieldInfos[key].octagon = false;
        }
        for (int i = 0; i < locations.Count; i++)
        {
            FieldTypeStatus location = locations[i];
            int _fieldType = location.fieldType;

            // Unknown fields and unlisted skill ids are skipped. Several entries on the same field
            // can turn on more than one flag there.
            if (fieldInformation.fieldInfos.ContainsKey(_fieldType))
            {
                switch (AcEnum.ConvertInt<Skill>(location.skillId))
                {
                case Skill.PEACEMAKER_E:
                    fieldInformation.fieldInfos[_fieldType].peaceZone = true;
                    break;
                case Skill.NO_EXCAVATION_E:
                    fieldInformation.fieldInfos[_fieldType].noItemSearchZone = true;
                    break;
                case Skill.ARSON_E:
                    fieldInformation.fieldInfos[_fieldType].burnZone = true;
                    break;
                case Skill.OCTAGON_E:
                    fieldInformation.fieldInfos[_fieldType].octagon = true;
                    break;
                default:
                    break;
                }
            }
        }
    }

    // 인식지역에 대한 정보 업데이트
    public void EnableMinimapHideAndSeek(List<int> hideAndSeekResult)
    {
        // This only ever sets the flag to true. RemoveMapskill is what clears it.
        if (hideAndSeekResult != null && hideAndSeekResult.Count > 0)
        {
            foreach (int fieldType in hideAndSeekResult)
            {
                if (fieldInformation.fieldInfos.ContainsKey(fieldType))
                    fieldInformation.fieldInfos[fieldType].seekPlace = true;
            }
        }
    }

    /// <summary>
    /// A field is marked only when its doll was installed by the local player's own nickname. The
    /// flag is cleared by RemoveMapskill.
    /// </summary>
    void EnabledMinimapInstalledDoll(Dictionary<int, InstalledDoll> dollList)
    {
        if (dollList != null && dollList.Count > 0)
        {
            foreach (int fieldType in dollList.Keys)
            {
                if(fieldInformation.fieldInfos.ContainsKey(fieldType) && dollList[fieldType].installerNickname == Ingame.inst.player.GetMyNickname())
                    fieldInformation.fieldInfos[fieldType].dolls = true;
            }
        }

    }
    // 아스라 좌표에 대한 정보 업데이트
    public void EnableMinimapAzaelTeam(Dictionary<long, int> AzaelResult)
    {
        // Each key is a position and each value is a field. Unlike EnableMinimapAzael, this adds
        // without checking for duplicates, and it refreshes the icons itself.
        if (AzaelResult != null && AzaelResult.Count > 0)
        {
            foreach (long pos in AzaelResult.Keys)
            {
                if (fieldInformation.fieldInfos.ContainsKey(AzaelResult[pos]))
                {
                    fieldInformation.fieldInfos[AzaelResult[pos]].slayers.Add(pos);
                }
            }
        }
        eventManager.UpdateFieldIcons(0f);
    }
    // 아스라 좌표에 대한 정보 업데이트
    void EnableMinimapAzael(Dictionary<long, int> AzaelResult)
    {
        // A position is added to its field's corpse list only when it is not already there.
        // Nothing in this method removes entries.
        if (AzaelResult != null && AzaelResult.Count > 0)
        {
            foreach (var key in AzaelResult)
            {
                if (fieldInformation.fieldInfos.ContainsKey(key.Value) && !fieldInformation.fieldInfos[key.Value].corpse.Contains(key.Key))
                {
                    fieldInformation.fieldInfos[key.Value].corpse.Add(key.Key);
                }
            }
        }
    }

    void EnableTorso(List<int> result)
    {
        // Every torso flag is cleared first, so a null or empty result leaves no torso icons at
        // all.
        foreach (var key in fieldInformation.fieldInfos.Keys)
        {
            fieldInformation.fieldInfos[key].torsoPlace = false;
        }

        if (result != null && result.Count > 0)
        {
            foreach (int field in result)
            {
                if (fieldInformation.fieldInfos.ContainsKey(field) && !fieldInformation.fieldInfos[field].torsoPlace)
                {
                    fieldInformation.fieldInfos[field].torsoPlace = true;
                }
            }
        }
    }

    // 슈퍼아이 정보에 대한 업데이트
    void EnableMinimapSuperEye(Dictionary<int, int> SuperEyeResult)
    {
        // Every field's monster list is cleared first. Each key is then added to the field given
        // by its value, and values that are not known fields are dropped.
        foreach (var key in fieldInformation.fieldInfos.Keys)
        {
            fieldInformation.fieldInfos[key].mob.Clear();
        }

        if (SuperEyeResult != null && SuperEyeResult.Count > 0)
        {
            foreach (int field in SuperEyeResult.Keys)
            {
                if (fieldInformation.fieldInfos.ContainsKey(SuperEyeResult[field]))
                {
                    fieldInformation.fieldInfos[SuperEyeResult[field]].mob.Add(field);
                }
            }
        }
    }

    void ViewMonsterLocationByTeam(Dictionary<int, int> locations)
    {
        // Each key in the locations becomes the mob_team of the field named by its value. If two
        // keys map to the same field, the one enumerated last wins. Because IsEnableIcon treats 0
        // as hidden, a key of 0 never shows an icon.
        foreach (var key in fieldInformation.fieldInfos.Keys)
        {
            fieldInformation.fieldInfos[key].mob_team = 0;
        }
        if (locations != null && locations.Count > 0)
        {
            foreach (int _index in locations.Keys)
            {
                if (fieldInformation.fieldInfos.ContainsKey(locations[_index]))
                {
                    fieldInformation.fieldInfos[locations[_index]].mob_team = _index;
                }
            }
        }
    }

    /// <summary> 시간 흔적 아이템 값을 Filed 정보에 Update 해줍니다. </summary>
    public void UpdateTimeTrail(Dictionary<int, TimeTrailStatus> data)
    {
        // This is the public path for time-trail data. It adds the icon refresh that the private
        // setter leaves out.
        SetMinimapTimeTrail(data);
        eventManager.UpdateFieldIcons(0f);
    }
    ///<summary> 시간 흔적에 대한 Filed 정보 업데이트 </summary>
    void SetMinimapTimeTrail(Dictionary<int, TimeTrailStatus> data)
    {
        // Null data is logged and ignored. Fields missing from a non-null dictionary keep their
        // previous trail status.
        if (data == null)
        {
            AcLogger.LogError("TimeTrailData is Null");
            return;
        }

        foreach (var key in fieldInformation.fieldInfos)
        {
            if (data.ContainsKey(key.Key))
            {
                fieldInformation.fieldInfos[key.Key].trailStatus = data[key.Key];
            }
        }
    }

    /// <summary> 몬스터 감시카메라한 몬스터 위치 정보 갱신 </summary>
    public void EnableMonsterObserve(Dictionary<int, int> result, List<int> aliveList)
    {
        // The monster placement here is the same as EnableMinimapSuperEye. After refreshing the
        // icons it gray-scales dead monsters, but only when the minimap panel exists.
        foreach (var key in fieldInformation.fieldInfos.Keys)
        {
            fieldInformation.fieldInfos[key].mob.Clear();
        }

        if (result != null && result.Count > 0)
        {
            foreach (int field in result.Keys)
            {
                if (fieldInformation.fieldInfos.ContainsKey(result[field]))
                {
                    fieldInformation.fieldInfos[result[field]].mob.Add(field);
                }
            }
        }

        eventManager.UpdateFieldIcons(0f);
        if(Ingame_Panel<Ingame_MiniMap>.inst != null)
            Ingame_Panel<Ingame_MiniMap>.inst.SetGrayScaleDeadMonster(aliveList);
    }

    // 인식지역에 대한 정보 제거
    public void RemoveMapskill()
    {
        // This clears hide-and-seek, doll and slayer markers. Corpse, torso, zone and monster data
        // are left alone, and there is no refresh here.
        foreach (int fieldType in fieldInformation.fieldInfos.Keys)
        {
            fieldInformation.fieldInfos[fieldType].seekPlace = false;
            fieldInformation.fieldInfos[fieldType].dolls = false;
            if (fieldInformation.fieldInfos[fieldType].slayers.Count > 0)
                fieldInformation.fieldInfos[fieldType].slayers.Clear();
        }
    }

    // 아이콘 조회
    public bool IsEnableIcon(MapIconType type, MiniMapData data)
    {
        // Null data is logged and reported as not enabled. Any icon type not listed below is also
        // false.
        if (data == null)
        {
            AcLogger.LogError("[GameContext.IsEnableIcon] MiniMapData is NULL!!");
            return false;
        }

        switch (type)
        {
            case MapIconType.Azael: return data.corpse.Count > 0;
            case MapIconType.HieAndSeek: return data.seekPlace;
            case MapIconType.SuperEye: return data.mob.Count > 0;
            case MapIconType.PeaceZone: return data.peaceZone;
            case MapIconType.NoItemSearchZone: return data.noItemSearchZone;
            case MapIconType.BurnZone: return data.burnZone;
            case MapIconType.TimeTrail: return data.trailStatus != TimeTrailStatus.NONE;
            case MapIconType.TEAM_Monster: return data.mob_team != 0;
            case MapIconType.Azael_Team: return data.slayers.Count > 0;
            case MapIconType.Torso: return data.torsoPlace;
            case MapIconType.Octagon: return data.octagon;
            case MapIconType.Marionette: return data.dolls;
            default: return false;
        }
    }

    // 특정칸 레이더 무저건 업데이트
    public void UseFieldRader(Dictionary<int, int> info = null)
    {
        // With info, the radar is switched on, every count is zeroed, and then the listed fields
        // are filled in. For example, {4: 2} leaves field 4 at 2 and every other field at 0. With
        // no info, the radar is switched off and all counts are zeroed. Either way it fires
        // UpdateField, not the icon refresh.
        if (info != null)
        {
            fieldInformation.UseRader(true);
            
            foreach (int field in fieldInformation.fieldInfos.Keys)
            {
                if (fieldInformation.fieldInfos[field].userCount > 0)
                    fieldInformation.fieldInfos[field].userCount = 0;

                if (info.ContainsKey(field))
                    fieldInformation.fieldInfos[field].userCount = info[field];
            }
        }
        else
        {
            fieldInformation.UseRader(false);

            foreach (int field in fieldInformation.fieldInfos.Keys)
            {
                if (fieldInformation.fieldInfos[field].userCount > 0)
                    fieldInformation.fieldInfos[field].userCount = 0;
            }
        }

        eventManager.UpdateField();
    }

    /// <summary>
    /// This counts fields whose stored status is Ban, which can differ from restrictedFieldTypes
    /// when statuses were written through the scenario override.
    /// </summary>
    public int GetRestrictFieldCount()
    {
        int cnt = 0;
        foreach (int f in fieldInformation.fieldInfos.Keys)
        {
            if (fieldInformation.fieldInfos[f].status == FieldStatus.Ban)
                cnt++;
        }
        return cnt;
    }

    public MiniMapData GetCurrentFieldData()
    {
        // The field is looked up by the local player's current field type.
        return fieldInformation.GetFieldData(Ingame.inst.player.currentFieldType);
    }

    protected void InitAllEnemy(MyInfoData myInfoData)
    {
        // Each enemy is first registered with placeholder data, which fires one notification. The
        // loop below then overwrites each entry with the full server record. With n enemies that
        // is n + 1 EnemyUpdated events in total.
        if (myInfoData.allInformations != null && myInfoData.allInformations.Count > 0)
            InitAllEnemy(myInfoData.allInformations);

        if (myInfoData.allInformations == null) return;

        // ToDictionary throws if two entries share a nickname.
        var enemyInfomations = myInfoData.allInformations.ToDictionary(x => x.userNickname, x => x);
        foreach (var info in enemyInfomations.Values)
        {
            EnemyFindUpdated(info);
        }
    }

    /// <summary>
    /// Only the nickname and Dead are copied from each entry. Level and skin start at 0, and the
    /// encounter time is set to now. One notification follows the whole list.
    /// </summary>
    public void InitAllEnemy(List<EnemyInfomation> joinEnemyInfos)
    {
        for (int i = 0; i < joinEnemyInfos.Count; i++)
        {
            EnemyInfomation newInfo = new EnemyInfomation();
            newInfo.userNickname = joinEnemyInfos[i].userNickname;
            newInfo.Dead = joinEnemyInfos[i].Dead;
            newInfo.level = 0;
            newInfo.lastEncounteredAt = DateTime.Now;
            newInfo.activeCharacterSkinType = 0;

            allEnemyInfos.SetEnemyInfomation(newInfo);
        }

        eventManager.EnemyUpdated();
    }

    public void EnemyFindUpdated(EnemyInfomation enemyInfo)
    {
        allEnemyInfos.SetEnemyInfomation(enemyInfo);

        eventManager.EnemyUpdated();
    }

    public virtual void UpdateMe(FieldCharacter fieldCharacter) { }

    /// <summary> 유저 무음 여부 체크 </summary>
    public bool IsEnemyMute(string enemyName)
    {
        // This returns false when the name is empty, when the name is unknown, or when the enemy
        // is not muted.
        if (string.IsNullOrEmpty(enemyName)) return false;

        EnemyInfomation findEnemyInfo = allEnemyInfos.GetEnemyInfomation(enemyName);
        if (findEnemyInfo == null) return false;

        if (findEnemyInfo.mute == false) return false;

        return true;
    }

    /// <summary> 살아있는 유저 수신이 살짝 다름. 리콘이냐 인게임온 육감이냐 => InGameOverview </summary>
    public virtual void EnemyUpdated(List<EnemyInfomation> _enemyInfos)
    {
        foreach (var item in _enemyInfos)
            allEnemyInfos.SetEnemyInfomation(item);

        eventManager.EnemyUpdated();
    }

    /// <summary>
    /// Entries whose nickname is not already known are ignored. Known entries are updated without
    /// touching their last-encounter time.
    /// </summary>
    public void EnemyUpdatedbyRecon(List<EnemyInfomation> _enemyInfos)
    {
        foreach (var item in _enemyInfos)
        {
            if (allEnemyInfos.GetEnemyInfomation(item.userNickname) != null)
            {
                allEnemyInfos.SetEnemyInfoExceptLastEncount(item);
            }
        }

        eventManager.EnemyUpdated();
    }

    public EnemyInfomation GetEnemyInfomation(string nickname)
    {
        return allEnemyInfos.GetEnemyInfomation(nickname);
    }

    public List<EnemyInfomation> GetEnemyInfosInField(int fieldType)
    {
        return allEnemyInfos.GetFieldEnemies(fieldType);
    }

    public void SetEnemySkinType(string nickname, int skinType)
    {
        // An unknown nickname creates a placeholder that is stored through SetMyInfomation. The
        // skin is set in both cases, and no event fires.
        EnemyInfomation _enemyinfo = GetEnemyInfomation(nickname);

        if (_enemyinfo == null)
        {
            _enemyinfo = new EnemyInfomation();
            _enemyinfo.userNickname = nickname;
            _enemyinfo.Dead = false;
            _enemyinfo.level = 0;
            _enemyinfo.lastEncounteredAt = DateTime.Now;
            _enemyinfo.activeCharacterSkinType = skinType;

            allEnemyInfos.SetMyInfomation(_enemyinfo);
        }

        _enemyinfo.activeCharacterSkinType = skinType;
    }

    public int GetEnemySkinType(string nickname)
    {
        // The local player's own nickname always gives 0, and so does an unknown nickname. A null
        // nickname throws on the Equals call.
        if (nickname.Equals(Ingame.inst.player.GetMyNickname()))
            return 0;

        EnemyInfomation _enemyinfo = GetEnemyInfomation(nickname);
        if (_enemyinfo == null)
            return 0;

        return _enemyinfo.activeCharacterSkinType;
    }

    public void SetEnemyDie(string nickname)
    {
        // An unknown nickname is logged and nothing changes. Otherwise the entry is marked dead,
        // stored again, and listeners are notified.
        EnemyInfomation _enemyinfo = GetEnemyInfomation(nickname);

        if (_enemyinfo == null)
        {
            AcLogger.LogError("[GameContext.SetEnemyDie] enemy is not exist :: {0}", nickname);
            return;
        }

        _enemyinfo.Dead = true;
        allEnemyInfomation.SetEnemyInfomation(_enemyinfo);
        eventManager.EnemyUpdated();
    }

    public int GetAliveCount()
    {
        int cnt = 0;
        // This counts every stored entry that is not marked Dead.
        foreach (var enemyInfo in allEnemyInfos.enemyInfos)
        {
            if (!enemyInfo.Value.Dead)
                cnt++;
        }
        return cnt;
    }

    public FieldType GetAcquirableFieldType(MapType mapType, ItemData itemData)
    {
        // AtIndexExclude is asked for index 0 with the banned fields excluded, and a null result
        // gives FieldType.NONE. Warning fields are not excluded here.
        PlacedItemData.Entry entry = GameDB.fieldType.FindPlacedItemData(mapType, itemData.code).AtIndexExclude(0, restrictedFieldTypes);

        if (entry != null)
            return (FieldType)entry.fieldTypeCode;

        return FieldType.NONE;
    }

    public Dictionary<int, FieldStatus> GetAcquirableAllFieldType(MapType mapType, ItemData itemData)
    {
        // Banned fields are left out, and the remaining fields are marked PreBan or Normal. No
        // remaining entries gives null, not an empty dictionary. Add throws if the same field code
        // appears twice.
        List<PlacedItemData.Entry> entry = GameDB.fieldType.FindPlacedItemData(mapType, itemData.code).GetExclude(restrictedFieldTypes);

        if (entry.Count > 0)
        {
            Dictionary<int, FieldStatus> data = new Dictionary<int, FieldStatus>();
            for (int i = 0; i < entry.Count; i++)
            {
                if (reservedRestrictFieldTypes.Contains(entry[i].fieldTypeCode))
                    data.Add(entry[i].fieldTypeCode, FieldStatus.PreBan);
                else data.Add(entry[i].fieldTypeCode, FieldStatus.Normal);
            }

            return data;
        }
        return null;
    }

    public Dictionary<int, FieldStatus> GetPlacedFields(MapType mapType, ItemData itemData)
    {
        // Every placed field is kept. PreBan is checked before Ban, so a field in both lists
        // reports PreBan here, while SetFieldInfo would mark it Ban.
        List<PlacedItemData.Entry> entry = GameDB.fieldType.FindPlacedItemData(mapType, itemData.code).entries;

        if (entry.Count > 0)
        {
            Dictionary<int, FieldStatus> data = new Dictionary<int, FieldStatus>();
            for (int i = 0; i < entry.Count; i++)
            {
                if (reservedRestrictFieldTypes.Contains(entry[i].fieldTypeCode))
                    data.Add(entry[i].fieldTypeCode, FieldStatus.PreBan);
                else if (restrictedFieldTypes.Contains(entry[i].fieldTypeCode))
                    data.Add(entry[i].fieldTypeCode, FieldStatus.Ban);
                else
                    data.Add(entry[i].fieldTypeCode, FieldStatus.Normal);
            }

            return data;
        }

        return null;
    }

    public bool IsForeverRestriction(int field) => fieldInformation.IsForeverRestriction(field);

    /// <summary>
    /// The status check comes first and includes a key check, which keeps the indexer from running
    /// on an unknown field.
    /// </summary>
    public bool IsReservedForeverRestriction(int field) => IsSameFieldStatus(field, FieldStatus.PreBan) && fieldInformation.fieldInfos[field].remainRestrictionCount == 0;

    /// <summary>
    /// This returns this instance typed as T when it is one. Otherwise it logs the requested type
    /// as a warning and returns null.
    /// </summary>
    public T Casting<T>() where T : GameContext
    {
        if (this is T t) return t;

        AcLogger.LogWarning("Casting Context FAILED :: {0}", typeof(T));

        return null;
    }
}

/// <summary>
/// The scenario context never calls Update, so no enemies are loaded from the server, mapType keeps
/// its default, and currentMapIconList is never created.
/// </summary>
public class ScenarioGameContext : GameContext
{ 
    /// <summary> 시나리오 액션 플로우 데이터 </summary>
    public Stack<ActionResult> actionResultStack = null;
    
    public ScenarioGameContext(IngameEventManager eventManager) : base()
    {
        // The mode is set directly because the scenario has no MyInfoData to read it from.
        this.mode = (int)PlayMode.LUMIA_SCENARIO;
        this.eventManager = eventManager;

        allEnemyInfos = new AllEnemyInfomation();
        fieldInformation = new FieldInformation();
        restrictedFieldTypes = new List<int>();
        reservedRestrictFieldTypes = new List<int>();

        // The collections are created first because this reset clears the lists and fills
        // fieldInfos for the map.
        ResetFieldInformation();

        actionResultStack = new Stack<ActionResult>();
    }

    /// <summary>
    /// Only the stored status changes. The ban lists are not touched, no event fires, and an
    /// unknown field is ignored.
    /// </summary>
    public override void SetFieldInfo(int type, FieldStatus status)
    {
        if (fieldInformation.fieldInfos.ContainsKey(type))
        {
            fieldInformation.fieldInfos[type].status = status;
        }
    }
}
