/*
 * Runs the 'explain' command, which drives one shared ExplainUI panel: showing or hiding it,
 * placing text at a target position, changing its pivot or switching its UI state. The panel is
 * created once in the constructor and exposed through a public static field, and each job
 * completes on its first Update. GetTargetPosition resolves a child of the ScenarioManager under
 * 'ObjectPosition/' to its local position.
 */
using System.Text;

using UnityEngine;

namespace Scenario.ScenarioMethods.Tutorial
{

	internal class Explain : ScenarioMethod
	{
		private static GameObject prefab;

		public static ScenarioUI.ExplainUI explainUI;

		private StringBuilder sb = new StringBuilder();

		public override string GetID()
		{
			return "explain";
		}

		protected override bool IsBlockMethod()
		{
			return false;
		}

		public Explain()
		{
			if (prefab == null)
			{
				prefab = Object.Instantiate(AcSingleton<AcResourceManager>.Instance.LoadPrefab("Explain"));
				prefab.transform.parent = MonoBehaviourInstance<ScenarioManager>.Instance.transform;
				prefab.transform.localScale = Vector3.one;
				// Renamed before the lookup below, which finds the ExplainUI by the child name
				// 'Explain'.
				prefab.name = "Explain";

				explainUI = AcGameObject.FindComponent<ScenarioUI.ExplainUI>(MonoBehaviourInstance<ScenarioManager>.inst.transform, "Explain");

				MonoBehaviourInstance<ScenarioManager>.inst.managed.Add(prefab);
			}
		}

		public override void Start(JobContext context)
		{
			switch (context.GetValue("type"))
			{
				case "show":
					{
						explainUI.Show();
						break;
					}

				case "hide":
					{
						explainUI.Hide();
						break;
					}

				case "setText":
					{
						Vector2 pos = MonoBehaviourInstance<ScenarioManager>.Instance.GetTargetPosition(context.GetValue("target"), true);
						explainUI.SetText(context.GetValue("text"), new Vector2(pos.x, pos.y));
						break;
					}

				case "pivot":
					{
						// 'pivot' here, and 'state' below, must be exact enum member names,
						// because Enum.Parse throws otherwise.
						explainUI.SetPivot((UIWidget.Pivot)System.Enum.Parse(typeof(UIWidget.Pivot), context.GetValue("pivot")));
						break;
					}

				case "ui":
					{
						explainUI.SetUIState((ScenarioUI.ExplainUI.UIState)System.Enum.Parse(typeof(ScenarioUI.ExplainUI.UIState), context.GetValue("state")));
						break;
					}
			}
		}

		public override bool Update(JobContext context)
		{
			return true;
		}

		public override void Release()
		{
			Object.Destroy(prefab);
		}

		public Vector2 GetTargetPosition(string targetName)
		{
			// Resetting the length reuses the one builder for each call.
			sb.Length = 0;
			sb.Append("ObjectPosition/");
			sb.Append(targetName);

			Transform target = AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<ScenarioManager>.Instance.transform, sb.ToString());

			// A missing target logs an error and yields the zero vector.
			if (target == null)
			{
				AcLogger.LogError("[Cursor.GetTargetPosition] target is null");
				return Vector2.zero;
			}

			return target.localPosition;
		}
	}
}
