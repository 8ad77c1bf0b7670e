/*
 * Holds every known player keyed by user number and applies battle actions to them. InitPlayers
 * loads the initial list, derives weapon type and veteran grade and builds skill contexts;
 * UpdatePlayer(PlayerInformation) replaces a whole entry, while UpdatePlayer(BattleActionSet)
 * changes fields of existing players only. Skill changes go through UpdateSkillStatus and
 * DeleteSkillContext, which keep skill contexts and their tick subscription in step.
 */
using System.Collections.Generic;
using System.Linq;

using BlackSurvival.Model;
using BlackSurvival.Model.Spectator;

public class AllPlayerInformation {
	// NOTE: 일단 유저들의 전 정보를 다 들고있는 class
	private Dictionary<long, PlayerInformation> players;
	
	public Dictionary<long, PlayerInformation> Players { get { return players; } }
	/// <summary>
	/// Builds a new list copy on every read.
	/// </summary>
	public List<PlayerInformation> playerList { get { return players.Values.ToList(); } }

	public AllPlayerInformation() {
		players = new Dictionary<long, PlayerInformation>();
	}

	/// <summary>
	/// Duplicate user numbers keep the first entry and log a warning. Weapon type is set before
	/// veteran grade because the grade lookup reads it.
	/// </summary>
	public void InitPlayers(List<PlayerInformation> players) {
		if(players == null) {
			AcLogger.LogWarning("[AllPlayerInformation.InitPlayers] players is null");
			return;
		}

		for(int i = 0; i < players.Count; i++) {
			long userNum = players[i].userNum;
			if(this.players.ContainsKey(userNum)) {
				AcLogger.LogWarning("[AllPlayerInformation.InitPlayers] <userNum {0}> player is already exist", userNum);
				continue;
			}
			PlayerInformation player = players[i];
			player.weaponType = player.InitializeWeaponType();
			player.veteranGrade = player.GetVeteranGradeByWeaponType();

			if(players[i].skillStatusList != null) {
				foreach(SkillStatus status in players[i].skillStatusList) {
					player.AddSkillContext(status);
				}
			}
			
			this.players.Add(userNum, player);
		}
	}


	/// <summary>
	/// 유저 정보 검색, 유저 정보가 없으면 null
	/// </summary>
	public PlayerInformation GetPlayer(long userNum) {
		if(players == null) {
			return null;
		}
		if(players.ContainsKey(userNum)) {
			return players[userNum];
		}
		AcLogger.LogWarning("[AllPlayerInformation.GetPlayer] <userNum {0}> player is null", userNum);
		return null;
	}


	/// <summary>
	/// 유저 정보 업데이트 : 재접속이나 일파 녹화 후 초기 1회만
	/// </summary>
	public void UpdatePlayer(PlayerInformation information) {
		if(players == null || information == null) {
			return;
		}
		if(players.ContainsKey(information.userNum)) {
			// Replaces the stored object outright; skill contexts held by the old object are not
			// moved to the new one.
			players[information.userNum] = information;
		} else {
			players.Add(information.userNum, information);
		}
	}

	/// <summary>
	/// 유저 정보 업데이트 : 액션 조각에 따른 유저 상태 정보
	/// </summary>
	public void UpdatePlayer(BattleActionSet set) {
		if(players == null) {
			return;
		}
		// For rival actions each listed enemy's isDead is set from whether the action is
		// KILL_CHARACTER, so other rival actions mark them alive.
		if(set.battleActionType.IsRival() && set.enemyInfoList != null) {
			foreach(UnitInfo info in set.enemyInfoList) {
				if(info == null) continue;
				if(players.ContainsKey(info.userNum)) {
					players[info.userNum].isDead =  set.battleActionType == BattleActionType.KILL_CHARACTER;
				}
			}
		}
		if(set.myInfo != null && players.ContainsKey(set.myInfo.userNum)) {
			// Deactivation runs before the rest of the set, so a skillStatus in the same set
			// starts a new context.
			if(set.battleActionType == BattleActionType.SKILL_DEACTIVE) {
				DeleteSkillContext(set.myInfo.userNum, set.skillId);
			}
			PlayerInformation player = players[set.myInfo.userNum];

			if(set.battleActionType == BattleActionType.KILL_CHARACTER) {
				// With no enemy list the acting player is marked dead; otherwise the kill count
				// grows by the number of enemies with a nonzero userNum, e.g. two such entries add
				// 2.
				if(set.enemyInfoList == null) {
					if(players.ContainsKey(player.userNum)) {
						players[player.userNum].isDead = true;
					}
				} else {
					List<UnitInfo> killedChracterList = set.enemyInfoList.FindAll(x=>x.userNum != 0);
					if(killedChracterList != null && killedChracterList.Count > 0) {
						player.characterKillCount += killedChracterList.Count;
					}
				}
			}


			if(set.battleActionType == BattleActionType.FIGHT_ADDITIONAL_EFFECT) {
				player.AddWound((FightAddtionalEffect)set.Param1);
			} else if(set.battleActionType == BattleActionType.FIRST_AID) {
				player.RemoveWound((WoundType)set.Param1, (WoundType)set.Param2);
			}
		  
			// Only SHIFT_FIELD with a nonzero field moves the player and refreshes the field view.
			if(set.fieldType != 0 && set.battleActionType == BattleActionType.SHIFT_FIELD) {
				player.currentFieldType = set.fieldType;
				Spectator.inst.eventManager.UpdateFiled();
			}

			UpdateInfoSet updateInfoSet = set.updateInfoSet;
			// Overwrites equipment, inventory, ability, offence and defence from the set; the
			// server's weapon type and grade replace the derived ones.
			if(updateInfoSet != null) {
				player.UpdateEquipments(updateInfoSet.equipmentItems);
				player.inventory.FieldItems = updateInfoSet.inventoryItems;
				player.characterAbility.UpdateAbility(updateInfoSet);
				player.CharacterOffence = updateInfoSet.offence;
				player.CharacterDefence = updateInfoSet.defence;
				player.weaponType = updateInfoSet.weaponType;
				player.veteranGrade = updateInfoSet.veteranGrade;
			}
			if(set.battleActionType == BattleActionType.CHANGE_STANCE) {
				player.characterStance = (CharacterStance)set.Param1;
			}

			if(set.skillStatus != null) {
				UpdateSkillStatus(set.myInfo.userNum, set.skillStatus);
			}
		}
	}
	
	/// <summary>
	/// 특정 유저의 특정 스킬의 스킬 상태(쿨타임, 중복, 지속시간) 업데이트
	/// </summary>
	public void UpdateSkillStatus(long userNum, SkillStatus skillStatus) {
		if(skillStatus == null) return;
		PlayerInformation player = GetPlayer(userNum);
		if(player == null) return;
		// Updates the existing context through the callback; only when none exists is a new one
		// added.
		if(player.FindSkillContext(skillStatus.skillId, ctx=>ctx.Update(skillStatus)) == null) {
			//새로운 시작
			player.AddSkillContext(skillStatus);
		}
	}

	/// <summary>
	/// 특정 유저의 특정 스킬을 제거
	/// </summary>
	public void DeleteSkillContext(long userNum, int skillId) {
		PlayerInformation player = GetPlayer(userNum);
		if(player == null) return;
		// Unsubscribes the context from ticking before removing it, so removed contexts stop
		// counting down.
		player.FindSkillContext(skillId, ctx => ctx.Deactivate());
		player.RemoveSkillContext(skillId);
	}

	/// <summary>
	/// FieldTYpe에 포함되어 있는 유저 정보 Query
	/// </summary>
	public List<PlayerInformation> GetPlayers(int fieldType) {
		// Filters by current field; returns an empty list when nobody is there.
		if(players == null || playerList == null) return null;
		return playerList.FindAll((x)=>x.currentFieldType == fieldType);
	}
}
