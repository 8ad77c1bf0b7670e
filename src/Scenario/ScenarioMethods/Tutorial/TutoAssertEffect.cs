/*
 * Blocking tutorial step that switches a shared assert overlay. For type "health", it turns the
 * health assert on when "enable" is exactly "true" and off otherwise; any other type is logged as
 * an error. The overlay is instantiated once at (-640, 360) under the scenario manager and added
 * to its managed list. Update finishes on the first frame, and Release hides and destroys the
 * overlay.
 */
using UnityEngine;
using ScenarioUI;

namespace Scenario.ScenarioMethods.Tutorial
{
	public class TutoAssertEffect : ScenarioMethod
	{
		private static GameObject prefab = null;
		private static AssertUI assertUI = null;

		public override string GetID()
		{
			return "tutoAssertEffect";
		}

		protected override bool IsBlockMethod()
		{
			return true;
		}

		public TutoAssertEffect()
		{
			if (prefab == null)
			{
				prefab = GameObject.Instantiate(AcSingleton<AcResourceManager>.Instance.LoadPrefab("Assert")) as GameObject;
				prefab.transform.parent = MonoBehaviourInstance<ScenarioManager>.Instance.transform;
				prefab.transform.localScale = Vector3.one;
				prefab.transform.localPosition = new Vector3(-640f, 360f, 0f);
				prefab.name = "Assert";

				// UI 찾기
				assertUI = AcGameObject.FindComponent<AssertUI>(MonoBehaviourInstance<ScenarioManager>.inst.transform, "Assert");

				assertUI = AcGameObject.FindComponent<AssertUI>(MonoBehaviourInstance<ScenarioManager>.inst.transform, "Assert");
				MonoBehaviourInstance<ScenarioManager>.inst.managed.Add(prefab);
			}
		}

		public override void Start(JobContext context)
		{
			string type = context.GetValue("type");
			switch (type)
			{
				case "health":
					{
						AcLogger.DebugHighlight("assert : {0} enable : {1}", assertUI, context.GetValue("enable"));
						// The comparison is case-sensitive, so "True" or a missing value turns the
						// assert off.
						assertUI.SetHealthAssert(context.GetValue("enable") == "true" ? true : false);
						break;
					}
				default:
						AcLogger.LogError("[TutoAssertEffect] 적합하지 않은 타입 {0}", context.GetValue("type"));
						break;
			}
		}

		public override bool Update(JobContext context)
		{
			// Nothing to wait for, because the whole effect is applied in Start.
			return true;
		}

		public override void Release() {
			assertUI.Hide();
			GameObject.Destroy(assertUI.gameObject);
		}
	}
}
