/*
 * Non-blocking step that slides a shared character panel to a named position with DOTween and
 * fades it to alpha "a" over "ms" milliseconds. Until that time runs out, each Update also shakes
 * the whole scenario manager vertically with a decaying sine wave. The panel is built once into
 * static fields and destroyed in Release.
 */
using UnityEngine;
using DG.Tweening;

namespace Scenario.ScenarioMethods.Intro
{
	class SupporterNadja : ScenarioMethod {
		public override string GetID() {
			return "supporterNadja";
		}

		protected override bool IsBlockMethod() {
			return false;
		}

		static GameObject prefab = null;
		static UIPanel nadja = null;
		float startTime;
		float endTime;		
		float fq;
		float speed;
		float level;

		public SupporterNadja() {
			if(prefab == null){
				prefab = GameObject.Instantiate(AcSingleton<AcResourceManager>.Instance.LoadPrefab("SupporterNadja")) as GameObject;
				prefab.transform.parent = MonoBehaviourInstance<ScenarioManager>.Instance.transform;
				prefab.transform.localScale = Vector3.one;
				// The panel starts at the same point as position "F".
				prefab.transform.localPosition = new Vector3(1000, -50, 0);
				prefab.name = "SupporterNadja";
				nadja = AcGameObject.FindComponent<UIPanel>(MonoBehaviourInstance<ScenarioManager>.Instance.transform, "SupporterNadja");
			}
		}

		public override void Start(JobContext context) {
			string position = context.GetValue("position");
			float duration = context.GetValue<float>("ms") * 0.001f;
			int endPointX = 0;
			int endPointY = 0;

			startTime = context.GetValue<float>("startTime");
			endTime	= context.GetValue<float>("endTime");
			fq = context.GetValue<float>("fq");
			speed = context.GetValue<float>("speed");
			level = context.GetValue<int>("level");

			// The end time is measured from now by the move duration, and it replaces the endTime
			// value read above.
			endTime	= Time.time + duration;

			// Any position other than "A" or "F" leaves the target at the local origin (0, 0).
			switch(position){
				case "A":
					endPointX = 350;
					endPointY = -50;
					break;
				case "F":
					endPointX = 1000;
					endPointY = -50;
					break;
			}

			nadja.transform.DOLocalMove(new Vector3(endPointX, endPointY, 0), duration);
			EffectControl.Play_Alpha(nadja.gameObject, duration, context.GetValue<float>("a"), UITweener.Style.Once);
		}
		public override bool Update(JobContext context){
			if(endTime <= Time.time){
				return true;
			}

			// Elapsed time is counted from the context's startTime, compared directly with
			// Time.time, not from when Start ran.
			float duration = Time.time - startTime;
			float x = 0.0f;
			// The offset is sin(t*fq) * 0.5^(t*speed) * 10 * level, so the amplitude halves every
			// 1/speed seconds. For example, level 2 and speed 1 at t=1 give a peak of 10.
			float y = Mathf.Sin(duration * fq) * Mathf.Pow(0.5f, duration * speed) * 10 * level;

			// Moving the scenario manager's transform moves every UI parented under it. This step
			// does not reset the offset when it ends.
			MonoBehaviourInstance<ScenarioManager>.Instance.transform.localPosition = new Vector3(x, y, 0.0f);
			return false;
		}

		public override void Release(){
			GameObject.Destroy(prefab);
		}
	}
}
