/*
 * Runs the 'cursor' command, which drives one shared tutorial cursor. It can move the cursor onto
 * known in-game widgets or named targets, resize it, caption it, show or hide it, play its effect,
 * or wait for the player to click it. The prefab and its CursorUI are created once and kept in
 * static fields, while each instance looks up its target widgets in the constructor. Start
 * performs the action and sets endTime, and Update blocks until that time passes, or, for 'click',
 * until CursorUI reports the click ended.
 */
using UnityEngine;

namespace Scenario.ScenarioMethods.Tutorial
{

	internal class Cursor : ScenarioMethod
	{
		/// <summary>
		/// Shared by all instances; Release destroys it, and the next constructor rebuilds it
		/// because a destroyed Unity object compares equal to null.
		/// </summary>
		private static GameObject prefab;
		private static CursorUI cursorUI;

		private string type;

		private float endTime;

		private Transform lighthouse;

		private Transform corpseItemParent;
		private UIWidget fieldBtn1;
		private UIWidget popupConfirm;
		private UIWidget popupCreate;
		private UIWidget searchCollider;
		private UIWidget corpseItemSlot1;
		private UIWidget corpseItemSlot2;
		private UIWidget corpseItemSlot3;

		public override string GetID()
		{
			return "cursor";
		}

		protected override bool IsBlockMethod()
		{
			return true;
		}

		public Cursor()
		{
			if (prefab == null)
			{
				prefab = Object.Instantiate(AcSingleton<AcResourceManager>.Instance.LoadPrefab("Tutorial_Cursor"));
				prefab.transform.parent = MonoBehaviourInstance<ScenarioManager>.Instance.transform;
				prefab.transform.localScale = Vector3.one;
				prefab.transform.localPosition = Vector3.zero;
				// Renamed before the lookup below, which finds the CursorUI by the child name
				// 'Cursor'.
				prefab.name = "Cursor";

				cursorUI = AcGameObject.FindComponent<CursorUI>(MonoBehaviourInstance<ScenarioManager>.Instance.transform, "Cursor");

				MonoBehaviourInstance<ScenarioManager>.inst.managed.Add(prefab);
			}

			// These lookups run on every construction and dereference Ingame_Basic,
			// Ingame_MiniMap, Ingame_ItemPopup and Ingame_Corpse, so all four must exist when a
			// Cursor is created.
			fieldBtn1 = AcGameObject.FindComponent<UIWidget>(Ingame_Basic.inst.transform, "FieldCommand/Button_01");

			lighthouse = AcGameObject.FindComponent<Transform>(Ingame_MiniMap.inst.transform, "Map/22");

			popupConfirm = AcGameObject.FindComponent<UIWidget>(Ingame_ItemPopup.inst.transform, "ItemFrameBasic/Btn_01");
			popupCreate = AcGameObject.FindComponent<UIWidget>(Ingame_ItemPopup.inst.transform, "ItemFrameBasic/Btn_02");

			searchCollider = AcGameObject.FindComponent<UIWidget>(Ingame_Basic.inst.transform, "SearchCollider");

			corpseItemSlot1 = AcGameObject.FindComponent<UIWidget>(Ingame_Corpse.inst.transform, "ItemParent/Inven_01");
			corpseItemSlot2 = AcGameObject.FindComponent<UIWidget>(Ingame_Corpse.inst.transform, "ItemParent/Inven_02");
			corpseItemSlot3 = AcGameObject.FindComponent<UIWidget>(Ingame_Corpse.inst.transform, "ItemParent/Inven_03");
			corpseItemParent = AcGameObject.FindComponent<Transform>(Ingame_Corpse.inst.transform, "ItemParent");
		}

		public override void Start(JobContext context)
		{
			// Actions that set no duration leave ms at 0, so Update completes on its first call.
			float ms = 0f;

			type = context.GetValue("type");

			switch (type)
			{
				case "move":
					{
						Vector2 pos = Vector2.zero;

						switch (context.GetValue("target"))
						{
							case "fieldBtn1":
								{
									// The button's world position is converted into the cursor's
									// local space, while the other named targets use local
									// positions directly.
									pos = cursorUI.transform.InverseTransformPoint(fieldBtn1.transform.position);
									cursorUI.SetSize(fieldBtn1.width, fieldBtn1.height);
									break;
								}

							case "lighthouse":
								{
									// The lighthouse target moves the cursor without changing its
									// size.
									pos = lighthouse.localPosition;
									break;
								}
							
							case "popupConfirm":
								{
									pos = popupConfirm.transform.localPosition;
									cursorUI.SetSize(popupConfirm.width, popupConfirm.height);
									break;
								}

							case "popupCreate":
								{
									pos = popupCreate.transform.localPosition;
									cursorUI.SetSize(popupCreate.width, popupCreate.height);
									break;
								}

							case "search":
								{
									pos = searchCollider.transform.localPosition;
									cursorUI.SetSize(searchCollider.width, searchCollider.height);
									cursorUI.ChangeToBox(searchCollider.width, searchCollider.height);
									break;
								}

							case "corpseitem1":
								{
									// Slot positions are local to ItemParent, so the parent's
									// local offset is added: a parent at (0, -40) and a slot at
									// (100, 20) give (100, -20).
									pos = (Vector2)corpseItemParent.localPosition + (Vector2)corpseItemSlot1.transform.localPosition;
									cursorUI.SetSize(corpseItemSlot1.width, corpseItemSlot1.height);
									break;
								}
							case "corpseitem2":
								{
									pos = (Vector2)corpseItemParent.localPosition + (Vector2)corpseItemSlot2.transform.localPosition;
									cursorUI.SetSize(corpseItemSlot2.width, corpseItemSlot2.height);
									break;
								}
							case "corpseitem3":
								{
									pos = (Vector2)corpseItemParent.localPosition + (Vector2)corpseItemSlot3.transform.localPosition;
									cursorUI.SetSize(corpseItemSlot3.width, corpseItemSlot3.height);
									break;
								}

							default:
								{
									// Any other target name is resolved by the ScenarioManager.
									pos = MonoBehaviourInstance<ScenarioManager>.Instance.GetTargetPosition(context.GetValue("target"), true);
									break;
								}
						}

						// With ms 500 the cursor moves over 0.5 seconds, and the job ends when
						// that time passes.
						ms = context.GetValue<float>("ms") * 0.001f;
						cursorUI.Move(pos.x, pos.y, ms);
						break;
					}

				case "size":
					{
						cursorUI.SetSize(context.GetValue<int>("width"), context.GetValue<int>("height"));
						break;
					}

				case "caption":
					{
						cursorUI.SetCaption(context.GetValue("text"));
						break;
					}

				case "click":
					{
						cursorUI.ClickReady();
						break;
					}

				case "visualOnly":
					{
						cursorUI.DisableCollider();
						break;
					}

				case "effect":
					{
						cursorUI.PlayEffect();
						break;
					}

				case "show":
					{
						cursorUI.SetAlpha(1f);
						// Show and hide block for a fixed 0.3 seconds.
						ms = 0.3f;
						break;
					}

				case "hide":
					{
						cursorUI.SetAlpha(0f);
						ms = 0.3f;
						break;
					}
			}

			endTime = Time.time + ms;
		}

		public override bool Update(JobContext context)
		{
			if (type == "click")
			{
				// Click jobs ignore endTime and finish only when ClickEnd returns true.
				return cursorUI.ClickEnd();
			}

			if (endTime <= Time.time)
				return true;

			return false;
		}

		public override void Release()
		{
			// Destroys the shared cursor for every instance.
			Object.Destroy(prefab);
		}
	}
}
