/*
 * Non-blocking step that fades a shared minimap panel to alpha "a" over "ms" milliseconds and
 * reports done once that time has passed. The panel is instantiated once into static fields and
 * added to the scenario manager's managed list. Release fades it to zero over 0.1 s and destroys
 * it.
 */
using UnityEngine;

namespace Scenario.ScenarioMethods.Intro
{
	class MiniMap : ScenarioMethod {
		public override string GetID() {
			return "miniMap";
		}

		protected override bool IsBlockMethod(){
			return false;
		}

		static GameObject prefab = null;
		static UIPanel miniMapUI = null;
		float duration;
		float endTime;

		public MiniMap(){
			if(prefab == null){
				prefab = GameObject.Instantiate(AcSingleton<AcResourceManager>.Instance.LoadPrefab("intro_MiniMap")) as GameObject;
				prefab.transform.parent = MonoBehaviourInstance<ScenarioManager>.Instance.transform;
				prefab.transform.localScale = Vector3.one;
				prefab.name = "MiniMap";
				miniMapUI = AcGameObject.FindComponent<UIPanel>(MonoBehaviourInstance<ScenarioManager>.Instance.transform, "MiniMap");
				MonoBehaviourInstance<ScenarioManager>.inst.managed.Add(prefab);
			}
		}

		public override void Start(JobContext context){
			this.duration = context.GetValue<float>("ms") * 0.001f;
			EffectControl.Play_Alpha(miniMapUI.gameObject, this.duration, context.GetValue<float>("a"), UITweener.Style.Once);
			// For example, ms=500 ends the step half a second after Start, when the fade is done.
			endTime = Time.time + this.duration;
		}
		public override bool Update(JobContext context){
			if(endTime <= Time.time){
				return true;
			}
			return false;
		}

		public override void Release(){
			EffectControl.Play_Alpha(miniMapUI.gameObject, 0.1f, 0, UITweener.Style.Once);
			GameObject.Destroy(prefab);
		}
	}
}
