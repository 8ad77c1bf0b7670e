/*
 * Immutable description of a battle opponent, built from a monster record, an enemy player record
 * or a bare skin code. Each constructor sets isMonster and fills only the fields that match its
 * source. The player constructor alone sets enemyInfo, and the monster constructor alone sets
 * monsterInfo.
 */
using BlackSurvival.Model;
using System;
using Console = ArchExtension.Console;

public class BattleUserInfo
{
	public string BattleTargetName()
	{
		// Monsters return an empty target name even though nickname holds the monster's name.
		if (this.isMonster)
		{
			return string.Empty;
		}
		return this.nickname;
	}

	public BattleUserInfo(MonsterInfomation monsterInfomation)
	{
		this.isMonster = true;
		// The monster's name and battle word come from game data for its class in the current play
		// mode, so Ingame.inst must exist.
		MonsterData monsterData = GameDB.monster.Find(monsterInfomation.monsterClass, Ingame.inst.game.PlayMode);
		this.nickname = monsterData.GetName();
		this.watchWord = monsterData.GetWatchword();
		this.monsterClass = monsterInfomation.monsterClass;
		this.monsterInfo = monsterInfomation;
		this.skinType = 0;
	}

	public BattleUserInfo(EnemyInfomation enemyInfo)
	{
		this.isMonster = false;
		this.enemyInfo = enemyInfo;
		this.nickname = enemyInfo.userNickname;
		this.monsterClass = 0;
		this.skinType = enemyInfo.activeCharacterSkinType;
		this.watchWord = enemyInfo.userWatchword;
		this.transformMode = enemyInfo.transformMode;
	}

	public BattleUserInfo(int skinCode)
	{
		this.isMonster = false;
		this.nickname = string.Empty;
		this.watchWord = string.Empty;
		this.monsterClass = 0;
		this.skinType = skinCode;
	}

	public readonly bool isMonster;

	public readonly string nickname;

	public readonly int monsterClass;

	public readonly int skinType;

	public readonly string watchWord;

	public readonly EnemyInfomation enemyInfo;

	public readonly MonsterInfomation monsterInfo;

	public readonly bool transformMode;
}
