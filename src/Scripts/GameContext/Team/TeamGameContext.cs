/*
 * Holds team-mode match state on top of GameContext: the local user's team number, the red and
 * blue scores, teammates keyed by nickname, the shared team inventory and the end result. The
 * constructor seeds all of it from MyInfoData. Later server updates go through methods that change
 * teammate records and the base class's enemy information, then raise IngameEventManager events so
 * panels such as the alive list redraw. Team number 1 reads the red score and 2 the blue score,
 * and the teammate map never includes the local user.
 */
using BlackSurvival.Model;
using System.Collections.Generic;
using System.Linq;

public class TeamGameContext : GameContext
{
    public enum TeamResult
    {
        PLAYING,
        WIN,
        LOSE,
        DRAW
    }

    /// <summary>
    /// The local user's team; the code treats 1 and 2 as the two valid teams.
    /// </summary>
    private int teamNumber;
    private int scoreRed;
    private int scoreBlue;
    private TeamResult endResult;
    /// <summary>
    /// -1 means no winner has been set yet; GetTeamResult reads it as a draw until SetWinTeamNumber
    /// runs.
    /// </summary>
    private int winTeamNumber = -1;
    private List<TeamInvenBox> teamInventory;
    /// <summary>
    /// Keyed by nickname, so every lookup and update by name depends on nicknames being unique
    /// within the match.
    /// </summary>
    private Dictionary<string, TeamPlayer> teamPlayers = new Dictionary<string, TeamPlayer>();


    public TeamGameContext(IngameEventManager eventManager, MyInfoData myInfoData) : base(eventManager, myInfoData)
    {
        teamNumber = myInfoData.teamNumber;
        teamInventory = myInfoData.teamInventory.items;
        scoreRed = myInfoData.scoreRed;
        scoreBlue = myInfoData.scoreBlue;
        endResult = TeamResult.PLAYING;

        if (myInfoData.allInformations != null && myInfoData.allInformations.Count > 0)
        {
            foreach (EnemyInfomation info in myInfoData.allInformations)
            {
                // Keeps only other members of the local user's team, skipping the local user by
                // user number; a repeated nickname would make Dictionary.Add throw.
                if (teamNumber == info.teamNumber && info.userNumber != myInfoData.userNum)
                {
                    AcLogger.DebugHighlight("[TeamGameContext] ADD Team : name = {0} / fieldType = {1}", info.userNickname, info.currentFildType);
                    teamPlayers.Add(info.userNickname, SetInfo(info));
                }
            }
        } 
        // Raises the inventory event once so listeners start with the initial inventory.
        UpdateTeamInventory(teamInventory);
    }

    /// <summary>
    /// Refreshes mode settings from a server update, with night forced off and the map fixed to
    /// SEOUL, then rebuilds enemy and field state.
    /// </summary>
    public override void Update(MyInfoData myInfoData)
    {
        this.isNight = false;
        this.mode = myInfoData.mode;
        this.maxMemoryItemCount = myInfoData.memoryItemSize;
        this.isChatRestricted = myInfoData.GetChatRestricted();
        this.restrictionFieldStep = myInfoData.restrictionFieldStep;

        mapType = MapType.SEOUL;
        ExistObserver = myInfoData.observerRoom;
        InitAllEnemy(myInfoData);
        InitField(myInfoData);
    }

    /// <summary>
    /// Copies the fields into a new TeamPlayer; the field value comes from
    /// lastEncounteredFieldType, not currentFildType.
    /// </summary>
    private TeamPlayer SetInfo(EnemyInfomation info)
    {
        return new TeamPlayer
        {
            nickName = info.userNickname,
            userNumber = (int)info.userNumber,
            hp = info.health,
            totalHp = info.maxHealth,
            fieldType = info.lastEncounteredFieldType,
            activeSkinType = info.activeCharacterSkinType,
            exp = info.exp,
            level = info.level,
            weaponType = info.weaponType,
            veteranGrade = info.veteranGrade,
            isSlayer = info.isSlayer,
            equipments = info.equipments
        };
    }

    /// <summary>
    /// Team 1 owns the red score and any other number owns the blue; with teamNumber 1, red 4 and
    /// blue 6, this returns 4.
    /// </summary>
    public int GetMyTeamScore()
    {
        if (teamNumber == 1)
        {
            return scoreRed;
        }
        else
        {
            return scoreBlue;
        }
    }

    public int GetOtherTeamScore()
    {
        if (teamNumber == 1)
        {
            return scoreBlue;
        }
        else
        {
            return scoreRed;
        }
    }

    /// <summary>
    /// Stores the final result: a winner equal to the local team gives WIN, a number outside 0 to 2
    /// gives DRAW, and anything else gives LOSE. With teamNumber 1, a winner of 2 gives LOSE and a
    /// winner of -1 gives DRAW.
    /// </summary>
    public void SetWinTeamNumber(int winTeamNumber)
    {
        this.winTeamNumber = winTeamNumber;
        if (this.winTeamNumber == teamNumber)
        {
            endResult = TeamResult.WIN;
        }
        else 
        {
            if (this.winTeamNumber < 0 || this.winTeamNumber > 2)
            {
                endResult = TeamResult.DRAW;
            }
            else
            {
                endResult = TeamResult.LOSE;
            }
        }
    }

    public TeamResult Result { get { return endResult; } }

    /// <summary>
    /// Applies the same rules as SetWinTeamNumber to any team number, without storing anything.
    /// </summary>
    public TeamResult GetTeamResult(int teamNumber)
    {
        if (winTeamNumber == teamNumber)
        {
            return TeamResult.WIN;
        }
        else
        {
            if (winTeamNumber < 0 || winTeamNumber > 2)
            {
                return TeamResult.DRAW;
            }
            else
            {
                return TeamResult.LOSE;
            }
        }
    }

    public List<TeamInvenBox> GetTeamInventory()
    {
        return teamInventory;
    }

    public bool IsAddableTeamItem(int itemCode)
    {
        // Finds the local user's box in the shared list; when none exists, an empty box is created
        // and appended, so this query can also grow the inventory list.
        TeamInvenBox currentInven = teamInventory.Find(x => x.userNum == Ingame.inst.player.fieldCharacter.userNum);
        if (currentInven == null)
        {
            currentInven = new TeamInvenBox(Ingame.inst.player.fieldCharacter.userNum);
            teamInventory.Add(currentInven);
        }
        return currentInven.IsAddable(itemCode);
    }

    public void UpdateTeamInventory(List<TeamInvenBox> inven)
    {
        // Replaces the list reference outright rather than merging entries.
        teamInventory = inven;

        eventManager.UpdateTeamInventory(inven);
    }

    public void UpdateTeamScore(int scoreRed, int scoreBlue)
    {
        this.scoreBlue = scoreBlue;
        this.scoreRed = scoreRed;
        // Here team 2 owns blue and any other number owns red; teamNumber 2 with red 3 and blue 5
        // sends 5 as the local team's score and 3 as the other team's.
        int myTeamScore = teamNumber == 2 ? scoreBlue : scoreRed;
        int otherTeamScore = teamNumber == 2 ? scoreRed : scoreBlue;
        eventManager.UpdateTeamScore(myTeamScore, otherTeamScore);
    } 

    public bool IsSameTeam(int teamNumber)
    {
        if (this.teamNumber == teamNumber)
        {
            return true;
        }
        return false;
    }

    public int GetTeamNumber()
    {
        return teamNumber;
    }

    public int GetOtherTeamNumber()
    {
        if (teamNumber == 2)
        {
            return 1;
        }
        return 2;
    }

    public int GetTeamNumber(string nickName)
    {
        // Scans every enemy record and returns 0 when no record has that nickname.
        foreach (EnemyInfomation info in allEnemyInfos.enemyInfos.Values)
        {
            if (info.userNickname == nickName)
            {
                return info.teamNumber;
            }
        }
        return 0;
    }

    public List<TeamPlayer> GetTeamPlayers()
    {
        // Returns null, not an empty list, when there are no teammates, so callers must check for
        // null.
        if (teamPlayers == null || teamPlayers.Count == 0)
        {
            return null;
        }

        return teamPlayers.Values.ToList<TeamPlayer>();
    }

    public TeamPlayer GetTeamPlayer(string userNickname)
    {
        // Returns null for any name not in the teammate map, including the local user's own
        // nickname.
        if (IsMyTeamPlayer(userNickname))
        {
            return teamPlayers[userNickname];
        }
        return null;
    }

    public TeamPlayer GetTeamPlayer(long userNum)
    {
        if (teamPlayers == null || teamPlayers.Count == 0)
        {
            return null;
        }
        // Builds a list of all teammates on each call and returns the first one with that user
        // number, or null.
        return teamPlayers.Values.ToList<TeamPlayer>().Find(x => x.userNumber == userNum);
    }

    public bool IsMyTeamPlayer(string nickname)
    {
        return teamPlayers != null && teamPlayers.ContainsKey(nickname);
    }

    public void EnemySlayerUpdated(string nickName, bool isSlayer, string desc)
    {
        // Both events fire even when no record matches the name, and the notice text is always
        // sent.
        EnemyInfomation info = GetEnemyInfomation(nickName);
        if (info != null)
        {
            info.isSlayer = isSlayer;
            allEnemyInfomation.SetEnemyInfomation(info);
        }

        eventManager.EnemyUpdated();
        eventManager.SendNotiMsg(desc);
    }

    public void EnemyEquipmentsUpdated(string nickName, Equipments equips, int weaponType, VeteranGrade grade)
    {
        // The enemy record and the teammate record are updated independently, and each raises its
        // own event only when that record exists.
        EnemyInfomation info = allEnemyInfos.GetEnemyInfomation(nickName);
        if (info != null)
        {
            info.equipments = equips;
            info.weaponType = weaponType;
            info.veteranGrade = grade;
            allEnemyInfos.SetEnemyInfomation(info);

            eventManager.EnemyUpdated();
        }

        if (IsMyTeamPlayer(nickName))
        {
            TeamPlayer player = teamPlayers[nickName];
            player.equipments = equips;
            player.weaponType = weaponType;
            player.veteranGrade = grade;
            // Writes the modified value back into the map under the same key.
            teamPlayers[nickName] = player;

            eventManager.UpdateTamPlayerStatus();
        }
    }

    /// <summary>
    /// Unlike GetTeamPlayers, this returns an empty list rather than null when nothing matches.
    /// </summary>
    public List<TeamPlayer> getTeamPlayerInField(int fieldType)
    {
        List<TeamPlayer> result = new List<TeamPlayer>();
        if (teamPlayers == null)
        {
            return result;
        }
        foreach (TeamPlayer teamPlayer in teamPlayers.Values)
        {
            if (teamPlayer.fieldType == fieldType)
            {
                result.Add(teamPlayer);
            }
        }
        return result;
    }

    public void UpdateTeamPlayer(EnemyInfomation teamPlayer)
    {
        if (teamPlayer == null)
        {
            return;
        }

        // Only replaces an existing teammate; a name not already in the map is ignored, so this
        // never adds teammates.
        if (IsMyTeamPlayer(teamPlayer.userNickname))
        {
            teamPlayers[teamPlayer.userNickname] = SetInfo(teamPlayer);
            eventManager.UpdateTamPlayerStatus();
        }
    }

    public void UpdateTeamPlayer(List<TeamPlayer> teamPlayerStatus)
    {
        // For each entry, updates the teammate record, the local health when the entry is the
        // local player, and a subset of the matching enemy record.
        foreach (TeamPlayer player in teamPlayerStatus)
        {
            if (IsMyTeamPlayer(player.nickName))
            {
                teamPlayers[player.nickName] = player;
            }

            if (Ingame.inst.player.GetMyNickname() == player.nickName)
            {
                // The first argument is damage taken: totalHp 100 and hp 70 pass 30, 70 and 100.
                eventManager.UpdateCharacterHealth(player.totalHp - player.hp, player.hp, player.totalHp);
            }

            EnemyInfomation info = allEnemyInfos.GetEnemyInfomation(player.nickName);
            if (info != null)
            {
                info.level = player.level;
                info.weaponType = player.weaponType;
                info.veteranGrade = player.veteranGrade;
                info.lastEncounteredFieldType = player.fieldType;
                info.isSlayer = player.isSlayer;
                allEnemyInfos.SetEnemyInfomation(info);
            }
        }

        // Both events are raised once after the loop, even for an empty list.
        eventManager.UpdateTamPlayerStatus();
        eventManager.EnemyUpdated();
    }

    public void EnemyUpdatedTeam(List<EnemyInfomation> _enemyInfos)
    {
        foreach (EnemyInfomation enemy in _enemyInfos)
        {
            // Skips entries whose team number is anything other than 1 or 2.
            if (enemy.teamNumber == 1 || enemy.teamNumber == 2)
            {
                if (enemy.teamNumber == GetTeamNumber())
                {
                    // Own-team entries replace the whole enemy record and refresh the matching
                    // teammate record.
                    UpdateTeamPlayer(enemy);
                    allEnemyInfos.SetEnemyInfomation(enemy);
                }
                else
                {
                    // Opposing entries copy only the kill, death, assist and slayer fields onto
                    // the stored record, and the record's other fields stay unchanged.
                    EnemyInfomation currentEnemyInfo = allEnemyInfomation.GetEnemyInfomation(enemy.userNickname);
                    currentEnemyInfo.characterKillCount = enemy.characterKillCount;
                    currentEnemyInfo.deadCount = enemy.deadCount;
                    currentEnemyInfo.assistKillCount = enemy.assistKillCount;
                    currentEnemyInfo.isSlayer = enemy.isSlayer;
                    allEnemyInfos.SetEnemyInfomation(currentEnemyInfo);
                }
            }

        }
        eventManager.EnemyUpdated();
    }

    /// <summary>
    /// Copies the local character's current values into its own enemy record, then raises the
    /// enemy-update event.
    /// </summary>
    public override void UpdateMe(FieldCharacter fieldCharacter)
    {
        EnemyInfomation myInfo = GetEnemyInfomation(fieldCharacter.userNickname);
        if (myInfo == null)
        {
            return;
        }

        // Weapon type and veteran grade are derived only when equipment data is present; otherwise
        // the previous values stay.
        if (fieldCharacter.equipments != null)
        {
            myInfo.equipments = fieldCharacter.equipments;
            myInfo.weaponType = (int)fieldCharacter.GetEquipedWeaponType();
            myInfo.veteranGrade = (VeteranGrade)fieldCharacter.GetVeteranGradeByWeaponType(fieldCharacter.GetEquipedWeaponType());
        }

        myInfo.isSlayer = fieldCharacter.isSlayer;
        myInfo.characterKillCount = fieldCharacter.characterKillCount;
        myInfo.assistKillCount = fieldCharacter.assistKillCount;
        myInfo.deadCount = fieldCharacter.deadCount;
        myInfo.level = fieldCharacter.characterAbility.level;
        allEnemyInfomation.SetEnemyInfomation(myInfo);
        eventManager.EnemyUpdated();
    }




}
