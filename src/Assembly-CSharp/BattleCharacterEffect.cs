/*
 * Turns team buff effects on for a list of skill ids and off again with Clear. Each id is looked
 * up in game data: stimuli and unstoppable skills enable their effect, other skills change
 * nothing, and unknown ids log an error. Effects stay on until Clear runs.
 */
using System;
using System.Collections.Generic;
using Console = ArchExtension.Console;
using UnityEngine;

public class BattleCharacterEffect : MonoBehaviour
{
	private void Awake()
	{
	}

	public void ActiveTeamBuff(List<int> teamBuffSkillIds)
	{
		foreach (int skillId in teamBuffSkillIds)
		{
			SkillData skillData = GameDB.skill.Find(skillId);
			if (skillData != null)
			{
				if (skillData.IsTeamStimuli())
				{
					this.teamStimuliEffect.gameObject.SetActive(true);
				}
				if (skillData.IsTeamUnstoppable())
				{
					this.teamUnStoppableEffect.gameObject.SetActive(true);
				}
			}
			else
			{
				AcLogger.LogError("[BattleCharacterEffect.ActiveTeamBuff] sikilldata is null");
			}
		}
	}

	public void Clear()
	{
		this.teamStimuliEffect.gameObject.SetActive(false);
		this.teamUnStoppableEffect.gameObject.SetActive(false);
	}

	public GameObject teamStimuliEffect;

	public GameObject teamUnStoppableEffect;
}
