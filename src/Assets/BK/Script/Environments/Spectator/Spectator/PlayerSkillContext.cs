/*
 * Tracks one player's skill timers for the spectator view. Construction subscribes Progress to the
 * game's per-tick update and Deactivate is the only unsubscribe, so Deactivate must be called
 * before a context is dropped. Update copies server values and notifies the event manager.
 * Progress counts duration and cooldown down by the tick, clamping at 0; when an EFFECT skill's
 * duration runs out and the player is still known, the context unsubscribes and removes itself
 * from that player.
 */
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// Player Skill Data Wrapper
/// </summary>
public class PlayerSkillContext {
	public readonly long userNum;
	public readonly SkillData data;

	public float cooltime;
	public float initialCooltime;
	public float duration;
	public float initialDuration;
	public int stackCount;
	public int maxStackCount;

	public PlayerSkillContext(long userNum, SkillData data) {
		SingletonMonoBehaviour<IngameProgress>.Instance.UpdateObservers += Progress;
		this.userNum = userNum;
		this.data = data;
	}

	private void UpdateStatus(SkillStatus skillStatus) {
		SetStack(skillStatus.stackCount, skillStatus.maxStack);
		duration = skillStatus.remainDuration;
		cooltime = skillStatus.remainCooltime;
		initialDuration = skillStatus.initialDuration;
		initialCooltime = skillStatus.initialCoolTime;
	}

	public void Update(SkillStatus skillStatus) {
		UpdateStatus(skillStatus);
		Spectator.inst.eventManager.UpdatePlayerSkillStatus(userNum, this);
	}

	public void Deactivate() {
		SingletonMonoBehaviour<IngameProgress>.Instance.UpdateObservers -= Progress;
	}

	private void SetStack(int stackCount, int maxStackCount) {
		this.stackCount = stackCount;
		this.maxStackCount = maxStackCount;
	}

	private void Progress(float tick) {
		if(duration > 0) {
			duration -= tick;
			
			if(duration <= 0) {
				duration = 0;
				//버프스킬 지속시간 끝났거나 약화 해제될 경우 Remove 
				if(data.skillType == SkillType.EFFECT) {
					//유저리스트에 유저가 없거나 유저가 게임 종료후 지워졌을 경우 안함
					PlayerInformation playerInfo = Spectator.inst.context.AllPlayer.GetPlayer(userNum);
					if(playerInfo != null) {
						Deactivate();
						playerInfo.RemoveSkillContext(data.skillId);
					}
				}
			}
		}
		if(cooltime > 0) {
			cooltime -= tick;
			if(cooltime < 0) {
				cooltime = 0;
			}
		}
	}
}
