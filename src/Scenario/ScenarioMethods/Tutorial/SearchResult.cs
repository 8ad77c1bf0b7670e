/*
 * Builds a scripted search result for the tutorial, chosen by the "type" value. For "item", it
 * puts one field item into the search manager's result list, optionally only when the player
 * stands on one of the '|'-separated fields. For "monster" and "enemy", it fills the encounter
 * popup data and builds an action result with fight rounds. It pushes that result on the scenario
 * game context's stack and stores the new stack depth as "stackPoint". Update then waits for the
 * item to be owned, the field to change or the list to empty, or for the stack to shrink below
 * that depth.
 */
using System.Collections.Generic;
using UnityEngine;
using BlackSurvival.Model;

namespace Scenario.ScenarioMethods.Tutorial
{
	public class SearchResult : ScenarioMethod
	{
		public override string GetID()
		{
			return "searchResult";
		}

		protected override bool IsBlockMethod()
		{
			return true;
		}

		public override void Start(JobContext context)
		{
			string type = context.GetValue("type");

			// 탐색- 아이템 획득
			if (type.Equals("item"))
			{
				var fieldItem = new FieldItem();
				fieldItem.item = context.GetValue<int>("itemCode");

				// Item code 0 means there is no item. The result is cleared and "type" is
				// rewritten to "null", so Update reaches its default case and finishes at once.
				if (fieldItem.item == 0)
				{
					MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.searchResultType = BattleSearchResultType.NONE;
					MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.itemList = null;
					context.SetValue("type", "null");
					return;
				}

				// Quantity defaults to 1 when the step gives none.
				if (context.GetValue("quantity") != null) {
					fieldItem.quantity = context.GetValue<int>("quantity");
				} else {
					fieldItem.quantity = 1;
				}

				var field = context.GetValue("field");
				if (field != null)
				{
					// The field list is split on '|' and each entry is trimmed before comparison.
					// For example, "X | Y" is checked as "X" and "Y" against the name of the
					// player's current field type.
					var fields = field.Split(new char[] { '|' });
					for (int i = 0; i < fields.Length; i++)
					{
						if (fields[i].Trim() == Ingame.inst.player.currentFieldType.ToString())
						{
							// The matched field is kept so that Update can withdraw the offer if
							// the player leaves this field.
							context.SetValue("curField", fields[i].Trim());
							
							// 임시로 바로 처리
							MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.itemList = new List<FieldItem>();
							MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.searchResultType = BattleSearchResultType.FIND_FIELD_ITEM;
							MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.itemList.Add(fieldItem);

							return;
						}
					}
					// No listed field matched, so "type" becomes "null" and Update ends the step
					// immediately without showing an item.
					context.SetValue("type", "null");
				}
				else
				{
					// 임시로 바로 처리
					MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.itemList = new List<FieldItem>();
					MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.searchResultType = BattleSearchResultType.FIND_FIELD_ITEM;
					MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.itemList.Add(fieldItem);
				}
			}
			else  // 탐색- monster, enemy, npc
			{
				// The combat types need the scenario game context for its action-result stack. If
				// the cast yields null, nothing is set up or pushed.
				var scenarioGameContext = Ingame.inst.game.Casting<ScenarioGameContext>();
				if (scenarioGameContext == null) return;

				var actionResult = new ActionResult();
				FightResultType myRoundResultType = FightResultType.NONE;
				FightResultType destRoundResultType = FightResultType.NONE;

				switch (type)
				{
					// The search result gets the popup data: monster class, health status parsed
					// by upper-cased enum name, and a fixed drop preview. The action result gets
					// the fight that is played back.
					case "monster":
					{
						/* 탐색 결과 팝업창 */
						// 탐색 결과창 type
						MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.searchResultType = BattleSearchResultType.ENCOUNTER_MONSTER;
						// 적 종류
						MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.monsterClass = context.GetValue<int>("monsterCode");
						// 적 상태
						MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.monsterHealthStatus = (HealthStatus)System.Enum.Parse(typeof(HealthStatus), context.GetValue("health").ToUpper());
						// 만난건 없음
						MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.fightInfoList = null;

						var monsterDropItem = new List<FieldItem>();
						monsterDropItem.Add(new FieldItem());
						monsterDropItem.Add(new FieldItem());

						monsterDropItem[0].item = 32004;
						monsterDropItem[1].item = 31104;

						MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.monsterDropItems = monsterDropItem;
						MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.monsterRandomDropCount = 1;

						// 적 퇴치
						MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.monsterHealth = context.GetValue<float>("monsterHealth");
						MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.monsterSignedHealth = context.GetValue<float>("monsterHealth");
						MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.monsterMaxHealth = context.GetValue<float>("monsterMaxHealth");

						/* 실제 전투 결과 */
						// 나
						actionResult.me = new FieldCharacter();
						actionResult.me.characterAbility = new CharacterAbility();
						actionResult.me.characterAbility.health = Ingame.inst.player.ability.health;
						actionResult.me.characterAbility.maxHealth = Ingame.inst.player.ability.maxHealth;

						// 몬스터 정보
						actionResult.monsterClass = context.GetValue<int>("monsterCode");
						// Remaining health is clamped at 0 while the signed value keeps the
						// overshoot. For example, monsterHealth 30 and myDmg 50 give 0 and -20.
						actionResult.monsterHealth = Mathf.Max(0.0f, context.GetValue<float>("monsterHealth") - context.GetValue<int>("myDmg"));
						actionResult.monsterSignedHealth = context.GetValue<float>("monsterHealth") - context.GetValue<int>("myDmg");
						actionResult.monsterMaxHealth = context.GetValue<float>("monsterMaxHealth");

						// 전투 상세
						actionResult.fightInfoList = new List<FightInfo>();

						// Both fight units use fixed codes and health statuses; only the player's
						// unit takes a live value, the current nickname.
						FightUnitInfo me = new FightUnitInfo(
							AcSingleton<AcPlayerInfo>.Instance.p_user.nickname,
							0,
							11007,
							AcE_WEAPON_TYPE.PUNCH,
							HealthStatus.SERIOUS
						);

						FightUnitInfo monster = new FightUnitInfo(
							string.Empty,
							actionResult.monsterClass.Value,
							0,
							AcE_WEAPON_TYPE.NONE,
							HealthStatus.CRITICAL
						);

						// Any "kill" value counts as a kill, whatever its text. Three fixed loot
						// items are granted, the player's round is marked DEAD, and no return
						// round is added.
						if (context.GetValue("kill") != null)
						{
							actionResult.items = new List<FieldItem>();
							actionResult.items.Add(new FieldItem());
							actionResult.items.Add(new FieldItem());
							actionResult.items.Add(new FieldItem());

							actionResult.items[0].item = 32004;
							actionResult.items[0].quantity = 3;
							
							actionResult.items[1].item = 31104;
							actionResult.items[1].quantity = 2;
							
							actionResult.items[2].item = 31011;
							actionResult.items[2].quantity = 1;

							myRoundResultType = FightResultType.DEAD;
						}
						else
						{
							// 내 체력 업데이트
							actionResult.me.characterAbility.health = Ingame.inst.player.ability.health - context.GetValue<int>("taken");

							// Without a kill, the player's shown health drops by "taken" and both
							// rounds are marked DAMAGED.
							myRoundResultType = FightResultType.DAMAGED;
							destRoundResultType = FightResultType.DAMAGED;
						}

						// First round: the player hits the monster for myDmg.
						var roundResult = new FightInfo(
							me,
							monster,
							FightAttackType.Normal,
							myRoundResultType,
							context.GetValue<int>("myDmg"),
							0f,
							true
						);

						actionResult.fightInfoList.Add(roundResult);

						// Only without a kill does the monster hit back, a second round dealing
						// "taken" damage.
						if (context.GetValue("kill") == null)
						{
							var roundResult2 = new FightInfo(
								monster,
								me,
								FightAttackType.Normal,
								destRoundResultType,
								context.GetValue<int>("taken"),
								0f,
								true
							);

							actionResult.fightInfoList.Add(roundResult2);
						}
						break;
					}
					case "enemy":
					{
						// T_K_IntroScenario.xlsx의 from script dic에서 return된 값이기 때문에 다국어 처리해줘야한다.
						MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.enemyNickname = LocalizationDB.Dynamic(context.GetValue("nickname"));
						MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.searchResultType = BattleSearchResultType.ENCOUNTER_ENEMY;

						// The enemy profile is assembled from context values. weaponType
						// (upper-cased) and masteryRank are parsed by enum name, so values that
						// match no member throw.
						var enemyInformation = new EnemyInfomation();
						enemyInformation.userNickname = MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.enemyNickname;
						enemyInformation.activeCharacterSkinType = context.GetValue<int>("skinType");
						enemyInformation.activeLive2D = context.GetValue<bool>("live2d");
						enemyInformation.characterKillCount = 0;
						enemyInformation.Dead = false;
						enemyInformation.lastEncounteredAt = System.DateTime.Now;
						enemyInformation.level = context.GetValue<int>("level");
						enemyInformation.health = context.GetValue<float>("enemyHealth");
						enemyInformation.maxHealth = context.GetValue<float>("enemyMaxHealth");
						enemyInformation.lastEncounteredFieldType = 23; // 파멸의 섬 가정
						// T_K_IntroScenario.xlsx의 script dic에서 return된 값이기 때문에 다국어 처리해줘야한다.
						enemyInformation.userWatchword = LocalizationDB.Dynamic(context.GetValue("watchWord"));
						enemyInformation.weaponType = (int)System.Enum.Parse(typeof(AcE_WEAPON_TYPE), context.GetValue("weaponType").ToUpper());
						enemyInformation.veteranGrade = (VeteranGrade)System.Enum.Parse(typeof(VeteranGrade), context.GetValue("masteryRank"));

						/* 탐색 결과 */
						actionResult.monsterClass = 0;
						actionResult.me = new FieldCharacter();
						actionResult.enemyNickname = enemyInformation.userNickname;
						actionResult.me.characterAbility = new CharacterAbility();
						actionResult.me.characterAbility.health = Ingame.inst.player.ability.health;
						actionResult.me.characterAbility.maxHealth = Ingame.inst.player.ability.maxHealth;

						// 전투 상세
						actionResult.fightInfoList = new List<FightInfo>();

						var myFightUnitInfo = new FightUnitInfo(
							AcSingleton<AcPlayerInfo>.Instance.p_user.nickname,
							0,
							11007,
							AcE_WEAPON_TYPE.PUNCH,
							HealthStatus.SERIOUS
						);

						var enemyFightUnitInfo = new FightUnitInfo(
							enemyInformation.userNickname,
							0,
							0,
							(AcE_WEAPON_TYPE)enemyInformation.weaponType,
							HealthStatus.CRITICAL
						);

						// The item list is created even without a kill; drops are added to it only
						// on a kill.
						actionResult.items = new List<FieldItem>();
						if (context.GetValue("kill") != null) 
						{
							myRoundResultType = FightResultType.DEAD;
						} 
						else 
						{
							myRoundResultType = FightResultType.DAMAGED;
						}

						// 아이템 리스트
						enemyInformation.equipments = new Equipments();
						enemyInformation.equipments.equips = new Dictionary<int, FieldItem>();

						// For each ItemType member, a context key equal to its lower-cased name
						// may supply an equipment code. Codes not found in the item table are
						// skipped.
						foreach (var value in System.Enum.GetValues(typeof(ItemType))) {
							if (context.GetValue(value.ToString().ToLower()) != null) 
							{
								int itemCode = context.GetValue<int>(value.ToString().ToLower());
								var itemData = GameDB.item.Find(itemCode);

								if (itemData != null) 
								{
									enemyInformation.equipments.AddEquipItem((ItemType)value, itemCode);
									
									if (context.GetValue("kill") != null) 
									{
										// 적 사망 시 드랍 아이템
										var dropItem = new FieldItem();
										dropItem.item = itemCode;
										dropItem.quantity = 1;

										// When the item's first property is an AP or DP bonus, its
										// value goes to offence or defence and the other stat is
										// 0. Otherwise the base offence and defence are used.
										if (itemData.properties != null && itemData.properties.Count > 0) {
											if (itemData.properties[0].baseAbility == ItemBaseAbility.ITEM_AP) {
												dropItem.offence = itemData.properties[0].value;
												dropItem.defence = 0;
											} else if (itemData.properties[0].baseAbility == ItemBaseAbility.ITEM_DP) {
												dropItem.offence = 0;
												dropItem.defence = itemData.properties[0].value;
											} else {
												dropItem.offence = itemData.baseOffence;
												dropItem.defence = itemData.defence;
											}
										} else {
											dropItem.offence = itemData.baseOffence;
											dropItem.defence = itemData.defence;
										}

										actionResult.items.Add(dropItem);
									}
								}
							}
						}

						// The popup shows the enemy profile only; the fight rounds travel in the
						// pushed action result.
						MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.me = new FieldCharacter();
						MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.enemyInformation = enemyInformation;
						MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.fightInfoList = null;

						// A single round: the player's attack for myDmg, marked DEAD on a kill and
						// DAMAGED otherwise. Unlike the monster case, no return round is added.
						var fightInfo = new FightInfo(
							myFightUnitInfo,
							enemyFightUnitInfo,
							FightAttackType.Normal,
							myRoundResultType,
							context.GetValue<int>("myDmg"),
							0f,
							true
						);

						actionResult.fightInfoList.Add(fightInfo);
						break;
					}
					default:
						// Unknown types return before a push, so no "stackPoint" is written for
						// them.
						AcLogger.LogError("[SearchResult] 적합하지 않은 타입 {0}", context.GetValue("type"));
						return;
				}

				// "stackPoint" records the depth right after this push. For example, an empty
				// stack gives "1".
				scenarioGameContext.actionResultStack.Push(actionResult);
				context.SetValue("stackPoint", scenarioGameContext.actionResultStack.Count.ToString());
			}
		}

		public override bool Update(JobContext context)
		{
			// Any "async" value ends the step at once and leaves the prepared result in place.
			if (context.GetValue("async") != null) {
				return true;
			}

			string type = context.GetValue("type");
			switch(type)
			{
				case "item":
				{
					// The step ends once the inventory holds the item code. Otherwise control
					// breaks out of the switch to the field and list checks below.
					if (Ingame.inst.player.inventory.HaveItem(context.GetValue<int>("itemCode"))) {
						// 탐색결과 아이템 리스트 닫기
						MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.itemList = null;
						MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.searchResultType = BattleSearchResultType.NONE;
						return true;
					}
				}
				break;
				case "monster":
				case "enemy":
				{
					var scenarioGameContext = Ingame.inst.game.Casting<ScenarioGameContext>();
					if (scenarioGameContext != null) 
					{
						// For example, stackPoint 3 with a stack now at 2 means this step's result
						// was popped, so the popup is closed and the step finishes.
						if (context.GetValue<int>("stackPoint") > scenarioGameContext.actionResultStack.Count) 
						{
							// 탐색결과 window 리스트 닫기
							MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.searchResultType = BattleSearchResultType.NONE;
							return true;
						}
					}
				}
				// If the result is still on the stack, the step keeps waiting.
				return false;
				// Default covers the "null" type written by Start, so those runs finish on their
				// first Update.
				default:
					return true;
			}

			// 현재 필드 위치가 다를경우
			var curField = context.GetValue("curField");
			// curField is set only when the item was tied to a field list. If the player leaves
			// that field, the offer is withdrawn.
			if (curField != null && curField != Ingame.inst.player.currentFieldType.ToString())
			{
				MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.itemList = null;
				MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.searchResultType = BattleSearchResultType.NONE;
				return true;
			}

			// 전부 습득 시
			if (MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.itemList.Count <= 0)
			{
				MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.itemList = null;
				MonoBehaviourInstance<SearchManager>.inst.searchResultProcess.searchResult.searchResultType = BattleSearchResultType.NONE;
				return true;
			}

			return false;
		}
	}
}
