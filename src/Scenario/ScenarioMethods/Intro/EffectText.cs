/*
 * Shows a localized text from the step's "text" value on a main label and a shadow label. The main
 * label fades in over "ms" milliseconds, and a tween-finished callback then starts its fade-out.
 * While the step waits, each frame grows the shadow and lowers its alpha. When the total time has
 * passed, the shadow is reset and the step completes. All instances share the labels through
 * static fields.
 */
using UnityEngine;

namespace Scenario.ScenarioMethods.Intro
{
	class EffectText : ScenarioMethod {
		public override string GetID(){
			return "effectText";
		}

		protected override bool IsBlockMethod(){
			return true;
		}

		static GameObject prefab = null;
		static UILabel effectLabel = null;
		static UILabel shadowLabel = null;
		string text;
		float delay;
		float duration;
		float endTime;
		float EffectStartTime;

		/// <summary>
		/// Per-frame shadow state: alpha starts at 200 and drops by bChange while scale grows by
		/// 0.02. The shadow changes for 50 frames (200 / 4), and scale ends close to 2.
		/// </summary>
		byte bChange = 4;
		float fSize = 1.0f;
		int bAlpha = 200;

		public EffectText(){
			if(prefab == null){
				prefab = GameObject.Instantiate(AcSingleton<AcResourceManager>.Instance.LoadPrefab("EffectLabel")) as GameObject;
				prefab.transform.parent = MonoBehaviourInstance<ScenarioManager>.Instance.transform;
				prefab.transform.localScale = Vector3.one;				
				prefab.name = "EffectLabel";
				effectLabel = AcGameObject.FindComponent<UILabel>(MonoBehaviourInstance<ScenarioManager>.Instance.transform, "EffectLabel");
				shadowLabel = AcGameObject.FindComponent<UILabel>(effectLabel.transform, "ShadowLabel");
			}
		}

		public override void Start(JobContext context) {
			this.duration = context.GetValue<float>("ms") * 0.001f;
			this.delay = context.GetValue<float>("delay") * 0.001f;
			this.text = context.GetValue("text");
			shadowLabel.text = LocalizationDB.Dynamic(this.text);
			effectLabel.text = LocalizationDB.Dynamic(this.text);

			TweenAlpha tweenAlpha = effectLabel.GetComponent<TweenAlpha>();
			// FadeOutText runs when this alpha tween finishes, so the fade-out always follows the
			// fade-in.
			tweenAlpha.AddOnFinished(FadeOutText);
			tweenAlpha.delay = 0;
			EffectControl.Play_Alpha(effectLabel.gameObject, this.duration, 1.0f, UITweener.Style.Once);
			// The wait is twice the fade time plus the delay. For example, ms=1000 and delay=500
			// end the step 2.5 s after Start.
			endTime = Time.time + (this.duration * 2) + this.delay;			
			EffectStartTime = Time.time;
		}
		public override bool Update(JobContext context){
			if(endTime <= Time.time){
				// The shadow is put back to scale 1 and alpha 200 so that the next run starts from
				// the same look.
				fSize = 1.0f;
				bAlpha = 200;
				shadowLabel.transform.localScale = new Vector3(fSize, fSize, 1.0f);
				shadowLabel.color = new Color32(255, 255, 255, (byte)bAlpha);
				return true;
			}
			
			if(EffectStartTime < Time.time){
				if(bAlpha > 0){
					shadowLabel.color = new Color32(255, 255, 255, (byte)bAlpha);
					shadowLabel.transform.localScale = new Vector3(fSize, fSize, 1.0f);			
					fSize += 0.02f;
					bAlpha -= bChange;
				}
			}
			return false;
		}

		public override void Release(){
			GameObject.Destroy(prefab);
		}

		void FadeOutText(){
			// Stores the step's delay on the tween, then starts a one-second alpha tween to 0 on
			// the main label.
			effectLabel.GetComponent<TweenAlpha>().delay = this.delay;
			TweenAlpha.Begin(effectLabel.gameObject, 1.0f, 0, 0);
		}
	}
}
