/*
 * Runs an in-game minimap panel. On creation it subscribes to the game event manager's field, icon
 * and team-player events. It then builds one FieldObject for each field of the current map type it
 * can find, by looking up child transforms named after the field codes. Later UpdateFields calls
 * refresh each field's restriction look and occupant counts from the game's fieldInfo, picking
 * team views or plain counts by play mode. UpdateMinimapIcons compares each field's MinimapIcons
 * list with the field data and creates or destroys icon prefabs under that field's grid. A field
 * click goes through MoveMap, which asks the socket to move or moves the local player directly,
 * then closes the panel.
 */
using BlackSurvival.Model;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Ingame_MiniMap : Ingame_Panel<Ingame_MiniMap>
{
    #region Minimap Status

    public int Time { get; set; }

    /// <summary>
    /// Keyed by field code and filled only by the first UpdateFields pass that finds fields. The
    /// update branch and the icon code index it with fieldInfos keys, so every such key they reach
    /// must already be here.
    /// </summary>
    private Dictionary<int, FieldObject> CurrentFieldStatus;
    /// <summary>
    /// Per-field icon containers, created lazily in ViewIconBySkill. RemoveSkillIcon indexes this
    /// directly, so a key must exist before any removal reaches it, or the indexer throws
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<int, MinimapIcons> SkillObjects;

    private int MoveFieldType;
    #endregion

    /// <summary>
    /// Receives the restriction and reopen steps on every UpdateFields call, in both of its
    /// branches.
    /// </summary>
    public MiniMapDesc desc;

    private const int MAP_NONE = 0;
    /// <summary>
    /// Field code that icon reconciliation and the AI marks skip, along with code 0.
    /// </summary>
    private const int MAP_GATE = 23;

    /// <summary>
    /// Icon prefab loaded once in _Awake. If it failed to load, each Create*Icon method returns
    /// null and no icon is recorded.
    /// </summary>
    private GameObject skillObj;

    /// <summary>
    /// Threshold in seconds for SetSafetyEffect: a value of 0–10 turns the effect on, and 11 or
    /// more turns it off.
    /// </summary>
    private const int safeEffectActiveTime = 11;

    protected override void _Awake()
    {
        // Marks the panel as closable.
        SetOption(Options.Closable);

        // Both dictionaries must exist before UpdateFields runs below, because it reads
        // CurrentFieldStatus.Count. The count is 0 here, so that first call takes the build
        // branch.
        CurrentFieldStatus = new Dictionary<int, FieldObject>();
        SkillObjects = new Dictionary<int, MinimapIcons>();

        skillObj = AcSingleton<AcResourceManager>.Instance.LoadPrefab("FieldMapSkillIcon");

        // These three subscriptions are undone in _OnDestroy. The handlers read Ingame.inst, so
        // they must not outlive the panel.
        Ingame.inst.game.eventManager.OnFieldUpdate += UpdateFields;
        Ingame.inst.game.eventManager.OnFieldUpdateIcons += UpdateMinimapIcons;
        Ingame.inst.game.eventManager.OnUpdateAllTeamPlayers += UpdateAllTeamPlayers;

        UpdateFields();
    }

    /// <summary>
    /// Applies the same choice to every built field. For example, timeForSec 10 enables the sprite,
    /// makes it white and restarts its fade tween, while 11 or more only disables the sprite.
    /// </summary>
    public void SetSafetyEffect(int timeForSec)
    {
        foreach (KeyValuePair<int, FieldObject> pair in CurrentFieldStatus)
        {
            if (timeForSec < safeEffectActiveTime)
            {
                pair.Value.SafetyEffect.enabled = true;
                pair.Value.SafetyEffect.color = UnityEngine.Color.white;
                pair.Value.SafetyTweenAlpha.enabled = true;
                // Resetting before PlayForward restarts the fade from its first frame on every
                // call instead of continuing a finished tween.
                pair.Value.SafetyTweenAlpha.ResetToBeginning();
                pair.Value.SafetyTweenAlpha.PlayForward();
            }
            else
            {
                pair.Value.SafetyEffect.enabled = false;
            }
        }
    }

    /// <summary>
    /// Without a socket, and outside the tutorial, it logs and leaves the display as it was.
    /// Otherwise the fields already built in _Awake make UpdateFields take its update branch.
    /// </summary>
    protected override void OnInit()
    {
        if ((Ingame_Socket.Instance == null) && (!AcSingleton<AcTutorialManager>.Instance.isTutorial))
        {
            AcLogger.LogError("[Ingame_MiniMap.Start] socket is null");
            return;
        }

        UpdateFields();
    }

    protected override void OnClose()
    {
        // Passes null where SetAiPosition passes its per-field counts, then removes the map skill
        // on the game side.
        Ingame.inst.game.UseFieldRader(null);
        
        Ingame.inst.game.RemoveMapskill();

        // Only these three icon types are cleared on close, and icons of any other type stay on
        // the fields.
        RemoveSkillIconAll(MapIconType.HieAndSeek);
        RemoveSkillIconAll(MapIconType.Azael);
        RemoveSkillIconAll(MapIconType.TEAM_Monster);
    }

    protected override void _OnDestroy()
    {
        // During teardown Ingame.inst may already be gone, so unsubscribing is skipped in that
        // case.
        if (Ingame.inst != null)
        {
            Ingame.inst.game.eventManager.OnFieldUpdate -= UpdateFields;
            Ingame.inst.game.eventManager.OnFieldUpdateIcons -= UpdateMinimapIcons;
            Ingame.inst.game.eventManager.OnUpdateAllTeamPlayers -= UpdateAllTeamPlayers;
        }
    }

    /// <summary>
    /// Works in two modes chosen by whether any field has been built: the first call discovers and
    /// wraps field objects, and later calls push the current status and counts into them.
    /// </summary>
    public void UpdateFields()
    {
        desc.SetRestrictionStep(Ingame.inst.game.GetRestrictionFieldStep, Ingame.inst.game.GetReopenFieldStep);

        AcLogger.Debug("MiniMap::: Minimapanel Open");
        // Build branch. A field whose transform is missing is skipped and never retried once any
        // other field was added, because Count is then above 0. If none were found, the next call
        // tries the whole discovery again.
        if (CurrentFieldStatus.Count <= 0)
        {
            foreach (var item in GameDB.fieldType.FindAll(Ingame.inst.game.GetMapType))
            {
                // Seoul maps use the "Map_Seoul" root and every other map type uses "Map". A root
                // that is absent skips the field.
                string mapType = (item.mapType == MapType.SEOUL) ? "Map_Seoul" : "Map";

                Transform child = transform.Find(mapType);

                if (child == null)
                {
                    continue;
                }

                child.gameObject.SetActive(true);

                AcLogger.Debug($"[Ingame_MiniMap] mapType PATH = {item.mapType.ToString()} / mapNumber = {item.code}");
                // For example, code 5 on a non-Seoul map looks up "Map/5".
                GameObject go = GetFieldObject(mapType, item.code);

                if (go == null)
                {
                    continue;
                }

                FieldObject field = new FieldObject(go, (BlackSurvival.Model.FieldType)item.code);

                // Dictionary.Add throws on a duplicate key, so each code returned by
                // fieldType.FindAll is expected to appear once.
                CurrentFieldStatus.Add(item.code, field);
            }
        }
        else
        {
            // Update branch. Every built field is indexed in fieldInfos.fieldInfos, so each one
            // needs an entry there.
            foreach (int fieldType in CurrentFieldStatus.Keys)
            {
                bool isMyField = Ingame.inst.player.currentFieldType == fieldType;
                CurrentFieldStatus[fieldType].SetFieldObject(Ingame.inst.game.fieldInfo.fieldInfos[fieldType]);

                // In team modes the team members in the field go to the team view. With no team
                // context an empty list is used, so no members show.
                if ((Ingame.inst.game.PlayMode == PlayMode.TEAM) || (Ingame.inst.game.PlayMode == PlayMode.TEAM_PRIVATE))
                {
                    TeamGameContext context = Ingame.inst.game.Casting<TeamGameContext>();
                    var teamPlayers = (context == null) ? new List<TeamPlayer>() : context.getTeamPlayerInField(fieldType);
                    CurrentFieldStatus[fieldType].SetTeamPlayerCount(teamPlayers, Ingame.inst.game.fieldInfo.fieldInfos[fieldType].userCount, isMyField, Ingame.inst.game.fieldInfo.isRader);
                }
                else
                {
                    // Other modes add one to the own field's count for the player. For example,
                    // userCount 2 in the player's field becomes 3. SetupUserCount then shows "2"
                    // with radar on, or "3" without it.
                    int count = (isMyField) ? Ingame.inst.game.fieldInfo.fieldInfos[fieldType].userCount + 1 : Ingame.inst.game.fieldInfo.fieldInfos[fieldType].userCount;
                    CurrentFieldStatus[fieldType].SetupUserCount(count, isMyField, Ingame.inst.game.fieldInfo.isRader);
                }
            }
        }
    }

    /// <summary>
    /// Refreshes only the team views and radar marks of the built fields, without touching their
    /// status and without the +1 used for non-team modes.
    /// </summary>
    public void UpdateAllTeamPlayers()
    {
        TeamGameContext context = Ingame.inst.game.Casting<TeamGameContext>();

        foreach (int fieldType in CurrentFieldStatus.Keys)
        {
            bool isMyField = Ingame.inst.player.currentFieldType == fieldType;
            int count = Ingame.inst.game.fieldInfo.fieldInfos[fieldType].userCount;
            var teamPlayers = (context != null) ? context.getTeamPlayerInField(fieldType) : new List<TeamPlayer>();
            CurrentFieldStatus[fieldType].SetTeamPlayerCount(teamPlayers, count, isMyField, Ingame.inst.game.fieldInfo.isRader);
        }
    }

    /// <summary>
    /// Looks up "&lt;root&gt;/&lt;code&gt;" under this panel and returns null when it is absent,
    /// which makes the caller skip that field.
    /// </summary>
    private GameObject GetFieldObject(string rootPath, int fieldType)
    {
        string path = string.Format("{0}/{1}", rootPath, fieldType.ToString());
        AcLogger.Debug("[Ingame_MiniMap] map PATH = " + path);
        Transform child = transform.Find(path);

        if (child == null)
        {
            return null;
        }

        GC.KeepAlive(child.gameObject);

        return child.gameObject;
    }

    /// <summary>
    /// The button's optionNumber is taken as a field code. An unknown code logs an error and does
    /// nothing.
    /// </summary>
    public virtual void OnClickPlace(ButtonProperty property)
    {
        FieldTypeData fieldType = GameDB.fieldType.Find(property.optionNumber);

        if (fieldType == null)
        {
            AcLogger.LogError("[Ingame_MiniMap.OnClickPalce] fieldData is Null  / optionNumber = " + property.optionNumber.ToString());
            return;
        }

        MoveMap(fieldType);
    }

    /// <summary>
    /// Refuses to move after play has ended, for field code 0, or for a banned field. Each refusal
    /// returns before any UI is changed, and the panel stays open.
    /// </summary>
    public void MoveMap(FieldTypeData fieldType)
    {
        // 005771: [로컬][인게임] 5차 에이젤 배움 상태에서 아레나 입장시 맵 버튼 잠김처리 미흡 현상.
        if (AcSingleton<AcGameManager>.Instance.p_modeStatus == AcE_GAME_MODE.PLAYEND)
        {
            AcLogger.LogError("[Ingame_MiniMap.MoveMap] AcGameManager.Instance.p_modeStatus = PALYEND");
            return;
        }

        if (fieldType.code == 0)
        {
            AcLogger.LogError("[Ingame_MiniMap.MoveMap] fieldType = " + fieldType.code);
            return;
        }

        if (Ingame.inst.game.IsSameFieldStatus(fieldType.code, FieldStatus.Ban))
        {
            AcLogger.Debug("[Ingame_MiniMap.MoveMap] IsSameFieldStatus = Ban");
            return;
        }

        AcLogger.Log("OnClickPlace:: SUCCESS[{0}]", fieldType);

        // Before moving it clears the tooltip, the basic panel's warning and its field button.
        MonoBehaviourInstance<IngameUIManager>.inst.HideTooltip();

        if (Ingame_Panel<Ingame_Basic>.inst != null)
        {
            Ingame_Panel<Ingame_Basic>.inst.RemoveWarnningMsg();
            Ingame_Panel<Ingame_Basic>.inst.SetActiveFieldBtn(0);
        }

        // With a socket, the move request goes to the socket. Without one the move is applied
        // locally below.
        if (Ingame_Socket.Instance != null)
        {
            Ingame_Socket.Instance.StartMoveMap(fieldType.code);
        }
        else
        {
            //020139: [로컬][인게임] 휴식중 싸우기를 출발지에 카르 설치하고 어셈블테스트에서(리스폰이슈) 맵 선택 시 에러 로그 출력 현상
            if (MonoBehaviourInstance<CastingUI>.inst.GetRestStatus())
            {
                MonoBehaviourInstance<CastingUI>.inst.OnEventEndRest();
            }

            // Choosing the field the player already stands in changes nothing locally and plays no
            // move effect. The panel still closes.
            if (Ingame.inst.player.currentFieldType != fieldType.code)
            {
                Ingame.inst.player.SetCurrentFieldType(fieldType.code);

                if (MonoBehaviourInstance<Ingame_TreeNavigator>.inst != null)
                {
                    MonoBehaviourInstance<Ingame_TreeNavigator>.inst.UpdateCurrentMap();
                }

                // The tree navigator is refreshed only when it exists, while the move effect panel
                // is called without a null check.
                Ingame_Panel<MoveMapEffect>.inst.OnStartMoveEffect(fieldType.code);
            }
        }

        // Reached on every path that passes the guards, online or local.
        close();
    }

    /// <summary>
    /// Runs a full pass over all fields once for each value of MapIconType, so each type is
    /// compared with the field data on its own.
    /// </summary>
    public void UpdateMinimapIcons(float duration)
    {
        foreach(MapIconType type in Enum.GetValues(typeof(MapIconType)))
        {
            ViewIconBySkill(type, duration);
        }
    }

    #region skillicons
    /// <summary>
    /// Brings the icons of one type on every field into line with fieldInfos: they are created when
    /// the game reports the icon enabled and destroyed when it is not or the field data is empty.
    /// </summary>
    private void ViewIconBySkill(MapIconType type, float duration = 0f)
    {
        if (Ingame.inst == null)
        {
            AcLogger.LogError("Ingame_MiniMap.ViewIconBySkill:: Ingame.instance is null");
            return;
        }

        foreach (KeyValuePair<int, BlackSurvival.Model.MiniMapData> data in Ingame.inst.game.fieldInfo.fieldInfos)
        {
            // Code 0 and the gate field never get icons or containers.
            if (data.Key == 0 || data.Key == MAP_GATE) continue;

            if (!SkillObjects.ContainsKey(data.Key))
                SkillObjects[data.Key] = new MinimapIcons(data.Key);

            // Empty field data removes every icon of this type in that field.
            if (data.Value.IsEmpty()) // 탐색주화 또는 시야공유가 사라질때
            {
                if (SkillObjects[data.Key].Exists(type))
                    RemoveSkillIcon(data.Key, type);
            }
            else // 탐색주화 또는 시야공유가 있을때
            {
                // 사용중인지 
                if (Ingame.inst.game.IsEnableIcon(type, data.Value))
                {
                    FieldMapSkillIcon icon;

                    //감시자 팀추격자 아이콘
                    if (type == MapIconType.TEAM_Monster)
                    {
                        // In team modes there is one icon per mob_team. ExistsMonsterClass matches
                        // any icon in the field whose monsterClass equals mob_team, whatever its
                        // type. A newly created icon ends this field's pass. If creation returns
                        // null, or the mode is not a team mode, the generic path below runs.
                        if (Ingame.inst.game.PlayMode == PlayMode.TEAM || Ingame.inst.game.PlayMode == PlayMode.TEAM_PRIVATE)
                        {
                            //몬스터팀이 일치하면 continue
                            if ((data.Value.mob_team != 0) && SkillObjects[data.Key].ExistsMonsterClass(data.Key, data.Value.mob_team))
                                continue;
                            if ((icon = CreateMonsterIconByTeam(CurrentFieldStatus[data.Key], data.Value.mob_team)) != null)
                            {
                                SkillObjects[data.Key].Add(type, icon, TimeTrailStatus.NONE, data.Value.mob_team);
                                continue;
                            }
                        }
                    }

                    // 16371 전역초 돌파 완료
                    if (type == MapIconType.TimeTrail && data.Value.trailStatus != TimeTrailStatus.NONE)
                    {
                        if (SkillObjects[data.Key].ExistsTimeTrail(data.Value.trailStatus))
                        {
                            SkillObjects[data.Key].Find(type).ChangeIcon_TimeTrail(data.Value.trailStatus);
                            continue;
                        }
                    }

                    // SuperEye keeps one icon per monster class. First it removes icons whose
                    // class is no longer in mob, then it adds icons for new classes. Class 0 is
                    // ignored. The continue keeps the generic single-icon path below from also
                    // running.
                    if (type == MapIconType.SuperEye)
                    {
                        // 유령몬스터 사라질때 아이콘 제거
                        List<MinimapIcon> icons = SkillObjects[data.Key].FindAll(type);
                        // FindAll returns a new list, so removing from the container while looping
                        // over it is allowed.
                        if ((icons != null) && (data.Value.mob != null))
                        {
                            foreach (MinimapIcon minimapIcon in icons)
                            {
                                if (!data.Value.mob.Exists((x) => x == minimapIcon.monsterClass))
                                    RemoveSkillIcon(data.Key, type, minimapIcon.monsterClass);
                            }
                        }

                        foreach (int mob in data.Value.mob)
                        {
                            if (mob != 0 && !SkillObjects[data.Key].ExistsMonsterClass(data.Key, mob))
                            {
                                if ((icon = CreateSkillIcon(CurrentFieldStatus[data.Key], type, mob, data.Value.trailStatus)) != null)
                                {
                                    SkillObjects[data.Key].Add(type, icon, data.Value.trailStatus, mob);
                                }
                            }
                        }
                        continue;

                    }

                    // Generic path: at most one icon of this type per field, stored with
                    // monsterClass 0.
                    if (!SkillObjects[data.Key].Exists(type))
                    {
                        if ((icon = CreateSkillIcon(CurrentFieldStatus[data.Key], type, 0, data.Value.trailStatus)) != null)
                            SkillObjects[data.Key].Add(type, icon, data.Value.trailStatus, 0);
                    }
                }
                else
                {
                    // When the game reports the icon not enabled, every icon of this type in the
                    // field is removed.
                    if (SkillObjects[data.Key].Exists(type))
                        RemoveSkillIcon(data.Key, type);
                }
            }
        }
    }

    /// <summary>
    /// Fields listed in AliveMonsterMap show their SuperEye icon in colour, and all other fields
    /// gray it out. Only the first SuperEye icon found per field changes, and a null list changes
    /// nothing.
    /// </summary>
    public void SetGrayScaleDeadMonster(List<int> AliveMonsterMap)
    {
        if (AliveMonsterMap == null) return;
        foreach (int key in SkillObjects.Keys)
        {
            if (SkillObjects[key].Exists(MapIconType.SuperEye))
            {
                MinimapIcon icon = SkillObjects[key].Find(MapIconType.SuperEye);

                if (AliveMonsterMap.Contains(key))
                {
                    icon.GrayScaleIcon(false);
                }
                else
                {
                    icon.GrayScaleIcon(true);
                }
            }
        }
    }

    /// <summary>
    /// Pairs an instantiated icon with the type, trail status and monster class that the matching
    /// queries compare against.
    /// </summary>
    private class MinimapIcon
    {
        public MapIconType skilltype;
        public TimeTrailStatus timeTrailStatus;

        public int monsterClass;
        public FieldMapSkillIcon icon;
        public MinimapIcon(MapIconType skillType, FieldMapSkillIcon icon, TimeTrailStatus timeTrailStatus, int monsterClass)
        {
            this.skilltype = skillType;
            this.icon = icon;
            this.timeTrailStatus = timeTrailStatus;
            this.monsterClass = monsterClass;
        }

        /// <summary>
        /// Re-initialises the icon only when the new status is not NONE and differs from the status
        /// stored when the icon was recorded.
        /// </summary>
        public void ChangeIcon_TimeTrail(TimeTrailStatus status)
        {
            if (icon == null)
            {
                AcLogger.LogError("MinimapIcon.ChangeIcon :: FieldMapSkillIcon is null");
                return;
            }

            if (status != TimeTrailStatus.NONE && status != timeTrailStatus)
            {
                icon.Init_TimeTrail(status);
            }
        }

        public void GrayScaleIcon(bool isGray)
        {
            icon.SetGrayScale(isGray);
        }

        /// <summary>
        /// Destroys only the icon's GameObject. The caller, MinimapIcons.Remove, drops the list
        /// entry afterwards.
        /// </summary>
        public void RemoveIcon()
        {
            UnityEngine.Object.Destroy(icon.gameObject);
        }
    }

    /// <summary>
    /// The icons recorded for one field code, searched by type, trail status or monster class.
    /// </summary>
    private class MinimapIcons
    {
        private int fieldType;
        private List<MinimapIcon> icons;

        public MinimapIcons(int fieldType)
        {
            this.fieldType = fieldType;
            this.icons = new List<MinimapIcon>();
        }

        /// <summary>
        /// Returns the first icon of the type, or null when there is none.
        /// </summary>
        public MinimapIcon Find(MapIconType skillType)
        {
            return icons.Find((MinimapIcon data) => data.skilltype == skillType);
        }

        public List<MinimapIcon> FindAll(MapIconType type)
        {
            return icons.FindAll((MinimapIcon data) => data.skilltype == type);
        }

        /// <summary>
        /// Destroys the matching GameObjects but leaves their entries in the list. Remove follows
        /// it with RemoveAll so that destroyed icons are not looked up again.
        /// </summary>
        private void RemoveAllIcon(MapIconType skilltype)
        {
            if (Exists(skilltype))
            {
                var icon = icons.FindAll((MinimapIcon data) => data.skilltype == skilltype);
                foreach (var item in icon)
                {
                    item.RemoveIcon();
                }
            }
        }

        private void RemoveAllIcon(MapIconType skilltype, int monsterClass)
        {
            if (Exists(skilltype))
            {
                var icon = icons.FindAll((MinimapIcon data) => data.skilltype == skilltype && data.monsterClass == monsterClass);
                foreach (var item in icon)
                {
                    item.RemoveIcon();
                }
            }
        }

        public bool Exists(MapIconType skillType)
        {
            return icons.Exists((MinimapIcon data) => data.skilltype == skillType);
        }

        /// <summary>
        /// True only when the code matches this container's field and any icon, of any type, has
        /// the given monster class.
        /// </summary>
        public bool ExistsMonsterClass(int fieldtype, int monsterClass)
        {
            return fieldType == fieldtype && icons.Exists((MinimapIcon data) => data.monsterClass == monsterClass);
        }

        /// <summary>
        /// True when any TimeTrail icon was stored with a status other than NONE.
        /// </summary>
        public bool ExistsTimeTrail(TimeTrailStatus status)
        {
            return icons.Exists((MinimapIcon data) => data.skilltype == MapIconType.TimeTrail && data.timeTrailStatus != TimeTrailStatus.NONE);
        }

        public void Add(MapIconType skillType, FieldMapSkillIcon icon, TimeTrailStatus timeTrailStatus, int monsterClass)
        {
            icons.Add(new MinimapIcon(skillType, icon, timeTrailStatus, monsterClass));
        }

        public void Remove(MapIconType skillType)
        {
            RemoveAllIcon(skillType);
            icons.RemoveAll((x) => x.skilltype == skillType);
        }

        public void Remove(MapIconType skillType, int monsterClass)
        {
            RemoveAllIcon(skillType, monsterClass);
            icons.RemoveAll((x) => x.skilltype == skillType && x.monsterClass == monsterClass);
        }
    }
    #endregion

    #region SkillMapIcons

    /// <summary>
    /// Instantiates the prefab under the field's skill grid and initialises it as a trail icon when
    /// there is a trail status, otherwise with type and mob. It then records the transform and
    /// repositions the grid so the new icon is laid out with its siblings.
    /// </summary>
    private FieldMapSkillIcon CreateSkillIcon(FieldObject fieldObject, MapIconType type, int mob, TimeTrailStatus timeTrailStatus)
    {
        if (skillObj != null)
        {
            FieldMapSkillIcon icon = NGUITools.AddChild(fieldObject.GetSkillField().gameObject, skillObj).GetComponent<FieldMapSkillIcon>();
            if ((type == MapIconType.TimeTrail) && (timeTrailStatus != TimeTrailStatus.NONE))
            {
                icon.Init_TimeTrail(timeTrailStatus);
            }
            else
            {
                icon.Init(type, mob);
            }

            // Only the first transform recorded for a type is kept on the field.
            fieldObject.SetupSkillMapStatus(type, icon.transform);
            fieldObject.GetSkillField().Reposition();
            return icon;
        }
        return null;
    }

    /// <summary>
    /// Same steps as CreateSkillIcon, but the icon is initialised by monster team and registered as
    /// TEAM_Monster.
    /// </summary>
    private FieldMapSkillIcon CreateMonsterIconByTeam(FieldObject fieldObject, int mob_team)
    {
        if (skillObj != null)
        {
            FieldMapSkillIcon icon = NGUITools.AddChild(fieldObject.GetSkillField().gameObject, skillObj).GetComponent<FieldMapSkillIcon>();
            icon.InitMonsterIconByTeam(mob_team);
            fieldObject.SetupSkillMapStatus(MapIconType.TEAM_Monster, icon.transform);
            fieldObject.GetSkillField().Reposition();
            return icon;
        }
        return null;
    }

    /// <summary>
    /// Same steps again, registered as Observer_Wickline.
    /// </summary>
    private FieldMapSkillIcon CreateWicklineIcon(FieldObject fieldObject)
    {
        if (skillObj != null)
        {
            GameObject icon = NGUITools.AddChild(fieldObject.GetSkillField().gameObject, skillObj);
            FieldMapSkillIcon map_icon = icon.GetComponent<FieldMapSkillIcon>();
            map_icon.Init_Wickline();
            fieldObject.SetupSkillMapStatus(MapIconType.Observer_Wickline, icon.transform);
            fieldObject.GetSkillField().Reposition();
            return map_icon;
        }
        return null;
    }

    /// <summary>
    /// Iterating the keys while removing is allowed here, because RemoveSkillIcon changes only the
    /// per-field list and never the dictionary itself.
    /// </summary>
    public void RemoveSkillIconAll(MapIconType type)
    {
        foreach (var key in SkillObjects.Keys)
        {
            RemoveSkillIcon(key, type);
        }
    }


    public void RemoveSkillIcon(int key, MapIconType type)
    {

        if (SkillObjects[key].Exists(type))
        {
            SkillObjects[key].Remove(type);
        }
    }

    /// <summary>
    /// Removes only the icons of this type whose monster class equals mob.
    /// </summary>
    public void RemoveSkillIcon(int key, MapIconType type, int mob)
    {

        if (SkillObjects[key].Exists(type))
        {
            SkillObjects[key].Remove(type, mob);
        }
    }
    #endregion

    #region 맵 내 AI 위치 마크 관련

    /// <summary>
    /// Index i holds the marker for field code i+1, so lookups use lastEncounteredFieldType - 1.
    /// </summary>
    public List<UISprite> aiCharacters = new List<UISprite>();

    /// <summary>
    /// Resets every marker, counts AI per field plus one for the player's field, and then shows a
    /// marker only where its field count is exactly 1. For example, with two AIs in field 4, one in
    /// field 3 and the player in field 7, the counts are {3:1, 4:2, 7:1}. Field 3's marker shows
    /// and its key is removed, field 4's markers stay hidden, and {4:2, 7:1} goes to UseFieldRader.
    /// </summary>
    public void SetAiPosition(List<EnemyInfomation> enemyInformations)
    {
        CreateUserMark();

        Dictionary<int, int> currAiCnt = new Dictionary<int, int>();

        int i;
        for (i = 0; i < enemyInformations.Count; i++)
        {
            // Only an AI whose field code fits within the markers gets a face and is counted. When
            // several AIs share a field, the last one processed sets the face.
            if (aiCharacters.Count >= enemyInformations[i].lastEncounteredFieldType)
            {
                aiCharacters[enemyInformations[i].lastEncounteredFieldType - 1].transform.Find("face").GetComponent<UITexture>().mainTexture = GameDB.character.GetEventStatTexture(enemyInformations[i].activeCharacterSkinType);

                if (!(currAiCnt.ContainsKey(enemyInformations[i].lastEncounteredFieldType)))
                {
                    currAiCnt.Add(enemyInformations[i].lastEncounteredFieldType, 1);
                }
                else
                {
                    currAiCnt[enemyInformations[i].lastEncounteredFieldType]++;
                }
            }
        }

        // Counting the player means an AI that shares the player's field reaches at least 2 and
        // stays hidden.
        if (!(currAiCnt.ContainsKey(Ingame.inst.player.currentFieldType)))
        {
            currAiCnt.Add(Ingame.inst.player.currentFieldType, 1);
        }
        else
        {
            currAiCnt[Ingame.inst.player.currentFieldType]++;
        }

        int cnt;

        for (i = 0; i < enemyInformations.Count; i++)
        {
            // 관문인 경우 마크 미표시
            if (enemyInformations[i].lastEncounteredFieldType == MAP_GATE)
            {
                continue;
            }

            if (currAiCnt.ContainsKey(enemyInformations[i].lastEncounteredFieldType))
            {
                cnt = currAiCnt[enemyInformations[i].lastEncounteredFieldType];

                if (cnt == 1)
                {
                    aiCharacters[enemyInformations[i].lastEncounteredFieldType - 1].alpha = 1;
                    currAiCnt.Remove(enemyInformations[i].lastEncounteredFieldType);
                }
                else
                {
                    aiCharacters[enemyInformations[i].lastEncounteredFieldType - 1].alpha = 0;
                }
            }
        }

        // The counts left here are those of fields with more than one occupant, the player's field
        // and gate fields.
        Ingame.inst.game.UseFieldRader(currAiCnt);
    }

    /// <summary>
    /// Builds the markers once, one per field of the current map type under "Map/&lt;i+1&gt;",
    /// placed 20 units above the field's Position child. It then hides every marker, so each
    /// SetAiPosition starts from a blank map.
    /// </summary>
    private void CreateUserMark()
    {
        if (aiCharacters.Count == 0)
        {
            UIAtlas atlas = AcSingleton<AcResourceManager>.Instance.LoadPrefab("IngameUI_2nd").GetComponent<UIAtlas>();

            // The root is looked up through the panel's static instance, always under "Map".
            GameObject rootMap = AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MiniMap>.inst.transform, "Map").gameObject;

            int length = 0;

            var fieldKeys = GameDB.fieldType.FindAll(Ingame.inst.game.GetMapType);
            if (fieldKeys != null)
            {
                length = fieldKeys.Count;
            }

            for (int i = 0; i < length; ++i)
            {
                Transform mapImage = rootMap.transform.Find((i + 1).ToString());
                GameObject newTarget = new GameObject();
                newTarget.layer = mapImage.gameObject.layer;
                newTarget.transform.parent = mapImage;
                newTarget.transform.localScale = Vector3.one;
                newTarget.transform.localPosition = new Vector3(mapImage.Find("Position").localPosition.x, mapImage.Find("Position").localPosition.y + 20, 0);
                newTarget.name = "ai";

                UISprite userMark = newTarget.AddComponent<UISprite>();

                aiCharacters.Add(userMark);

                userMark.atlas = atlas;
                userMark.spriteName = "Ingame_tutorial_Mark_AI";
                // The face texture uses depth 28, one above the marker's 27, so in NGUI it draws
                // over the marker sprite.
                userMark.SetDimensions(106, 120);
                userMark.depth = 27;
                userMark.alpha = 0f;
                GameObject done = new GameObject();
                done.layer = newTarget.gameObject.layer;
                done.transform.parent = newTarget.transform;
                done.transform.localScale = Vector3.one;
                done.transform.localPosition = new Vector3(0, 7, 0);
                done.name = "face";

                UITexture texture = done.AddComponent<UITexture>();
                texture.SetDimensions(110, 110);
                texture.depth = 28;
            }
        }

        for (int i = 0; i < aiCharacters.Count; ++i)
        {
            aiCharacters[i].alpha = 0f;
        }
    }
    #endregion

    #region field object
    /// <summary>
    /// Holds references to one field's widgets. A copy taken from the dictionary still drives the
    /// same scene objects and the same skillIconPos dictionary.
    /// </summary>
    private struct FieldObject
    {
        private UISprite MapImg;
        private Transform gameObj;
        private GameObject Warning;
        private GameObject Ban;
        private Transform WarningTransform;
        private UISprite PositionMark;
        private UILabel UserCount;
        private UIGrid skillGrid;
        private UILabel mapName;
        private Dictionary<MapIconType, Transform> skillIconPos;
        private string name;
        private UIPlayAnimation hoverAnimation;
        private UISprite nameback;
        private UISprite warningback;
        private UISprite redEffect;
        private UISprite safetyEffect;
        private TweenAlpha safetyTweenAlpha;

        private Vector3 namePosition;
        public UISprite SafetyEffect { get { return safetyEffect; } set { safetyEffect = value; } }
        public TweenAlpha SafetyTweenAlpha { get { return safetyTweenAlpha; } set { safetyTweenAlpha = value; } }

        private int panelAppend;

        //teamStyle
        private MiniMapTeamCountView teamCountView;

        public FieldObject(GameObject gameObj, FieldType fieldType)
        {
            // Assigning default first lets the constructor call properties and methods on this
            // before every field has been set.
            this = default(FieldObject);
            hoverAnimation = gameObj.GetComponent<UIPlayAnimation>();
            mapName = gameObj.transform.Find("Nameback/Label_MapName").GetComponent<UILabel>();
            // The label's original position, which the PreBan and Ban cases offset from and which
            // restores it in the other cases.
            namePosition = mapName.transform.localPosition;
            nameback = AcGameObject.FindComponent<UISprite>(gameObj.transform, "Nameback");

            name = GameDB.fieldType.Find((int)fieldType).Name;
            this.gameObj = gameObj.transform;
            this.MapImg = gameObj.GetComponent<UISprite>();
            this.Warning = gameObj.transform.Find("Spr_Warning").gameObject;
            this.WarningTransform = gameObj.transform.Find("Spr_Warning/Spr_WarningIcon");

            warningback = AcGameObject.FindComponent<UISprite>(gameObj.transform, "Spr_Warning");
            redEffect = AcGameObject.FindComponent<UISprite>(gameObj.transform, "Spr_Warning/Sprite");
            SafetyEffect = AcGameObject.FindComponent<UISprite>(gameObj.transform, "SafetyEffect");
            SafetyTweenAlpha = AcGameObject.FindComponent<TweenAlpha>(gameObj.transform, "SafetyEffect");

            this.Ban = gameObj.transform.Find("Spr_Ban").gameObject;
            this.PositionMark = gameObj.transform.Find("Position").GetComponent<UISprite>();
            this.UserCount = gameObj.transform.Find("Position/Label_Count").GetComponent<UILabel>();
            this.skillGrid = nameback.transform.Find("MapSkill").GetComponent<UIGrid>();

            this.PositionMark.gameObject.SetActive(false);

            // Every field starts in the Normal look with its position mark hidden until counts
            // arrive.
            SetupMapStatus(FieldStatus.Normal, false);

            this.skillIconPos = new Dictionary<MapIconType, Transform>();

            mapName.effectStyle = UILabel.Effect.Outline8;

            // A long name widens the name panel. For example, with extents.x 70, panelAppend
            // becomes 30, the back widens by 60, the warning and red effect sprites match it, and
            // the ban sign and warning icon move 30 to the left. Otherwise panelAppend is 24 and
            // only offsets the label.
            var bound = mapName.CalculateBounds();

            if (bound.extents.x > 50f)
            {
                panelAppend = (int)bound.extents.x - 40;
                nameback.SetDimensions(nameback.width + (panelAppend * 2), nameback.height);
                namePosition = mapName.transform.localPosition;
                warningback.SetDimensions(nameback.width, nameback.height);
                redEffect.SetDimensions(nameback.width, nameback.height);

                Ban.transform.localPosition = new Vector3(Ban.transform.localPosition.x - panelAppend, Ban.transform.localPosition.y, 0);
                WarningTransform.localPosition = new Vector3(WarningTransform.localPosition.x - panelAppend, WarningTransform.localPosition.y, 0);
            }
            else
            {
                panelAppend = 24;
            }

            teamCountView = AcGameObject.FindComponent<MiniMapTeamCountView>(gameObj.transform, "teamPlayer");
            // The team count view is shown only on Seoul maps.
            teamCountView.gameObject.SetActive(Ingame.inst.game.GetMapType == MapType.SEOUL);
        }

        public void SetFieldObject(BlackSurvival.Model.MiniMapData data)
        {
            SetupMapStatus(data.status, data.IsForeverRestriction());
        }

        /// <summary>
        /// The label set here lasts until the next SetupMapStatus, which writes the stored name
        /// back.
        /// </summary>
        public void TestName(string name)
        {
            this.mapName.text = name;
        }

        /// <summary>
        /// Each call hides the safety sprite and restores the name. PreBan shows the warning and
        /// moves the label right by 0.3×panelAppend (7.2 when panelAppend is 24). Ban grays the
        /// image and disables hover, and a permanent restriction also darkens it, shows the ban
        /// sign and moves the label.
        /// </summary>
        public void SetupMapStatus(FieldStatus _Status, bool isForeverRestriction)
        {
            SafetyEffect.enabled = false;
            mapName.text = this.name;

            switch (_Status)
            {
                case FieldStatus.Normal:
                    hoverAnimation.enabled = true;
                    MapImg.color = Color.white;
                    Warning.SetActive(false);
                    MapImg.GrayScale(false);
                    Ban.SetActive(false);
                    mapName.color = new Color32(252, 255, 255, 255);
                    mapName.transform.localPosition = namePosition;
                    SafetyEffect.gameObject.SetActive(true);
                    break;
                case FieldStatus.PreBan:
                    hoverAnimation.enabled = true;
                    MapImg.color = Color.white;
                    Warning.SetActive(true);
                    MapImg.GrayScale(false);
                    Ban.SetActive(false);
                    mapName.color = new Color32(252, 175, 42, 220);
                    mapName.transform.localPosition = new Vector3(namePosition.x + (panelAppend * 0.3f), namePosition.y, 0);
                    SafetyEffect.gameObject.SetActive(false);
                    break;
                case FieldStatus.Ban:
                    hoverAnimation.enabled = false;
                    Warning.SetActive(false);
                    MapImg.GrayScale(true);
                    if (isForeverRestriction)
                    {
                        MapImg.color = new Color32(70, 70, 70, 255);
                        Ban.SetActive(true);
                        mapName.transform.localPosition = new Vector3(namePosition.x + (panelAppend * 0.3f), namePosition.y, 0);
                    }
                    else
                    {
                        MapImg.color = Color.white;
                        Ban.SetActive(false);
                        mapName.transform.localPosition = namePosition;
                    }

                    mapName.color = new Color32(120, 114, 114, 255);
                    SafetyEffect.gameObject.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// The mark hides when the field is neither the player's nor radar-visible, or when count
        /// is 0. With both own field and radar, one is subtracted to leave the player out, and the
        /// Me sprite wins over Enemy. For example, own field, radar, count 3 shows the mark with
        /// "2" and the Me icon.
        /// </summary>
        public void SetupUserCount(int count, bool isMyPlace, bool isRader = false)
        {
            if ((!isMyPlace && !isRader) || count == 0)
            {
                this.PositionMark.gameObject.SetActive(false);
            }
            else
            {
                this.PositionMark.gameObject.SetActive(true);
            }

            this.UserCount.text = (isMyPlace && isRader) ? (count - 1).ToString() : count.ToString();

            if (isRader)
            {
                this.PositionMark.spriteName = "Ingame_Map_Icon_Enemy";
            }

            if (isMyPlace)
            {
                this.PositionMark.spriteName = "Ingame_Map_Icon_Me";
            }
        }

        /// <summary>
        /// The team view always updates. The mark shows only with radar and count above 0, and in
        /// the player's own field only when count is above 1. The text subtracts one there. For
        /// example, own field, radar, count 1 keeps the mark hidden with text "0".
        /// </summary>
        public void SetTeamPlayerCount(List<TeamPlayer> teamPlayers, int count = 0, bool isMyPlace = false, bool isRader = false)
        {
            teamCountView.SetTeamPlayers(teamPlayers, isMyPlace);
            this.PositionMark.gameObject.SetActive(false);

            if ((count > 0) && isRader)
            {
                if (!isMyPlace || (isMyPlace && count > 1))
                {
                    this.PositionMark.gameObject.SetActive(true);
                }

                this.UserCount.text = isMyPlace ? (count - 1).ToString() : count.ToString();
                this.PositionMark.spriteName = "Ingame_Map_Icon_Enemy";
            }
        }

        /// <summary>
        /// Keeps the first transform recorded for a type and ignores later ones.
        /// </summary>
        public void SetupSkillMapStatus(MapIconType type, Transform icon)
        {
            if (!(skillIconPos.ContainsKey(type)))
            {
                skillIconPos[type] = icon;
            }
        }

        public UIGrid GetSkillField()
        {
            return skillGrid;
        }

        /// <summary>
        /// Ping-pongs the field's colour between full and the flicker colour over 0.3 s.
        /// StopFlickerEffect plays back to full once, and only when a colour tween is already on
        /// the object.
        /// </summary>
        public void ShowFlickerEffect()
        {
            AcLogger.Debug("[S] ShowFlickerEffect");
            EffectControl.Play_Color_From_To(gameObj.gameObject, 0.3f, GlobalConfig.color_Full, GlobalConfig.color_FlickerEffect, UITweener.Style.PingPong);
        }

        public void StopFlickerEffect()
        {
            if (gameObj.gameObject.GetComponent<TweenColor>())
            {
                EffectControl.Play_Color(gameObj.gameObject, 0.3f, GlobalConfig.color_Full, UITweener.Style.Once);
            }
        }
    }
    #endregion
}
