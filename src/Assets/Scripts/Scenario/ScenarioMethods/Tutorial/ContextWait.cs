/*
 * Runs the 'contextWait' command, which blocks the scenario until a game state matches an expected
 * value or a timeout passes. Start stores the type, comparison and expected value and arms an
 * optional deadline. Each Update samples the state named by 'type' into value2 as a string, checks
 * the deadline, then compares value2 with value using 'equal' or 'not'. A match writes 'true' to
 * the switch named by 'switch', a timeout writes 'false', and unknown types or comparisons log an
 * error and end the job.
 */
using UnityEngine;

namespace Scenario.ScenarioMethods.Tutorial
{

	internal class ContextWait : ScenarioMethod
	{
		private string value;
		private string value2;
		private string type;
		private string condition;

		private float duration;
		private float endTime;

		public override string GetID()
		{
			return "contextWait";
		}

		protected override bool IsBlockMethod()
		{
			return true;
		}

		public override void Start(JobContext context)
		{
			// The deadline is armed only when 'ms' is given; the timeout check in Update also
			// requires endTime to be above 0.
			if (context.GetValue("ms") != null)
			{
				// Milliseconds to seconds, so 3000 makes the wait time out 3 seconds after Start.
				duration = context.GetValue<float>("ms") * 0.001f;
				endTime = Time.time + duration;
			}

			type = context.GetValue("type");
			condition = context.GetValue("condition");
			value = context.GetValue("value");
		}

		public override bool Update(JobContext context)
		{
			switch (type)
			{
				case ("switch"):
					{
						value2 = MonoBehaviourInstance<ScenarioManager>.Instance.GetSwitch(context.GetValue("id"));
						break;
					}
				case ("curField"):
					{
						value2 = Ingame.inst.player.currentFieldType.ToString();
						break;
					}
				// value2 becomes the item id when the item is held and '0' otherwise, so with
				// value '105', 'equal' succeeds once item 105 is equipped and 'not' succeeds while
				// it is missing.
				case ("equip"):
					{
						if (Ingame.inst.player.equipments.HaveItem(context.GetValue<int>("value")))
						{	// 있으면 성공
							value2 = context.GetValue("value");
						}
						else
						{	// 아니면 실패
							value2 = "0";
						}
						break;
					}
				case ("unequip"):
					{
						// The value is upper-cased and parsed as an ItemType name; success here
						// means no item is equipped in that slot.
						if (Ingame.inst.player.equipments.GetEquipItem((BlackSurvival.Model.ItemType)System.Enum.Parse(typeof(BlackSurvival.Model.ItemType), context.GetValue("value").ToUpper())) == null)
						{	// 없으면 성공
							value2 = context.GetValue("value");
						}
						else
						{	// 아니면 실패
							value2 = "0";
						}
						break;
					}
				case ("item"):
					{
						if (Ingame.inst.player.inventory.HaveItem(context.GetValue<int>("value")))
						{	// 있으면 성공
							value2 = context.GetValue("value");
						}
						else
						{	// 아니면 실패
							value2 = "0";
						}
						break;
					}
				case ("enemyKill"):
					{
						// Panel states force value to 'open', so 'equal' waits for the panel to
						// open and 'not' waits for it to close, whatever value the script gave.
						value2 = Ingame_Corpse.inst.IsOpened() ? "open" : "close";
						value = "open";
						break;
					}
				case ("itemPopupState"):
					{
						value2 = Ingame_ItemPopup.inst.IsOpened() ? "open" : "close";
						value = "open";
						break;
					}
				case ("makeItemPopupState"):
					{
						value2 = Ingame_MakeItem.inst.IsOpened() ? "open" : "close";
						value = "open";
						break;
					}
				case ("miniMapState"):
					{
						value2 = Ingame_MiniMap.inst.IsOpened() ? "open" : "close";
						value= "open";
						break;
					}
				case ("characterInfoState"):
					{
						value2 = Ingame_CharInfo.inst.IsOpened() ? "open" : "close";
						value = "open";
						break;
					}
				case ("gameStatus"):
					{
						// Lower-cased, so the script's value must be the lower-case status name.
						value2 = Ingame.inst.game.gameStatus.ToString().ToLower();
						break;
					}
				case ("handItem"):
					{
						value2 = Ingame_ItemPopup.inst.GetHandItem("").item.ToString();
						break;
					}
				case ("isSafeField"):
					{
						// A restricted or warning field counts as unsafe ('false'); any other
						// field gives 'true'.
						value2 = Ingame.inst.game.IsRestrictedField(Ingame.inst.player.currentFieldType)
									|| Ingame.inst.game.IsWarningField(Ingame.inst.player.currentFieldType) ? "false" : "true";
						break;
					}
				case ("healthMax"):
					{
						value2 = (Ingame.inst.player.ability.health >= Ingame.inst.player.ability.maxHealth) ? "true" : "false";
						break;
					}
				case ("healthLow"):
					{
						// Fixed threshold of 30 health, and value is forced to 'true', so 'equal'
						// waits until health drops below 30.
						value2 = (Ingame.inst.player.ability.health < 30.0f) ? "true" : "false";
						value = "true";
						break;
					}
				// Same pattern with a stamina threshold of 20.
				case ("staminaLow"):
					{
						//스테미너 20미만
						value2 = (Ingame.inst.player.ability.stamina < 20.0f) ? "true" : "false";
						value = "true";
						break;
					}
				default:
					{
						AcLogger.LogError("[ContextWait] 적합하지 않은 타입 {0}", new object[] { type });
						return true;
					}
			}

			// The timeout is checked before the comparison, so after the deadline the job ends
			// with the switch set to 'false' even if the state now matches.
			if (endTime > 0 && endTime <= Time.time)
			{
				SetSwitch(context.GetValue("switch"), false);
				return true;
			}

			switch (condition)
			{
				case "equal":
					{
						if (value.Equals(value2))
						{
							// The 'switch' type writes the result switch only on timeout, never on
							// success.
							if (!type.Equals("switch"))
							{
								SetSwitch(context.GetValue("switch"), true);
							}

							return true;
						}
						break;
					}
				case "not":
					{
						if (!value.Equals(value2))
						{
							if (!type.Equals("switch"))
							{
								SetSwitch(context.GetValue("switch"), true);
							}

							return true;
						}
						break;
					}
				default:
					{
						AcLogger.LogError("[ContextWait] 적합하지 않은 비교자 {0}", new object[] { context.GetValue("condition") });
						return true;
					}
			}

			return false;
		}

		/// <summary>
		/// A missing switch name makes the write a no-op.
		/// </summary>
		private void SetSwitch(string swt, bool value)
		{
			if (swt != null)
			{
				MonoBehaviourInstance<ScenarioManager>.Instance.SetSwitch(swt, value ? "true" : "false");
			}
		}
	}
}
