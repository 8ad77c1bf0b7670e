/*
 * Runs the 'clickBlock' command, which shows or hides one shared block panel and, together with
 * it, locks or unlocks inventory rotation and touch gestures. The panel is created once and kept
 * in static fields, so every ClickBlock instance toggles the same object.
 */
using UnityEngine;

namespace Scenario.ScenarioMethods.Tutorial
{

	internal class ClickBlock : ScenarioMethod
	{
		/// <summary>
		/// Shared across instances; once destroyed it compares equal to null under Unity's
		/// overloaded equality, so the next constructor call rebuilds it.
		/// </summary>
		private static GameObject prefab;

		private static UIPanel blockUI;

		private bool isEnable = true;

		public override string GetID()
		{
			return "clickBlock";
		}

		protected override bool IsBlockMethod()
		{
			return true;
		}

		public ClickBlock()
		{
			if (prefab == null)
			{
				prefab = Object.Instantiate(AcSingleton<AcResourceManager>.Instance.LoadPrefab("ClickBlock"));
				prefab.transform.parent = MonoBehaviourInstance<ScenarioManager>.Instance.transform;
				prefab.transform.localScale = Vector3.one;
				// The instance is renamed before the lookup below, which finds the panel by the
				// child name 'ClickBlock'.
				prefab.name = "ClickBlock";

				blockUI = AcGameObject.FindComponent<UIPanel>(MonoBehaviourInstance<ScenarioManager>.Instance.transform, "ClickBlock");

				MonoBehaviourInstance<ScenarioManager>.inst.managed.Add(prefab);
			}
		}

		public override void Start(JobContext context)
		{
			// Only the exact string 'true' enables blocking; 'false', a missing value or any other
			// text takes the unblocking branch.
			isEnable = context.GetValue("enable") == "true";
			if (isEnable)
			{
				blockUI.alpha = 1f;

				//블록 되어 있는 동안 인벤토리 회전 불가
				if (MonoBehaviourInstance<InventoryRotate>.inst != null)
				{
					MonoBehaviourInstance<InventoryRotate>.inst.SetRotateStatus(false);
				}

				TouchGesture.gestureLock = true;
			}
			else
			{
				blockUI.alpha = 0f;

				if (MonoBehaviourInstance<InventoryRotate>.inst != null)
				{
					MonoBehaviourInstance<InventoryRotate>.inst.SetRotateStatus(true);
				}

				TouchGesture.gestureLock = false;
			}
		}

		public override void Release()
		{
			// Destroys the shared panel for every instance, not just this one.
			Object.Destroy(prefab);
		}
	}
}
