/*
 * Blocks the scenario until the player has a nickname. If the user record has none, it logs the
 * entry and opens the nickname popup, then waits for the UI's finish flag; otherwise it finishes
 * on the first Update. Every instance shares one UI, built once and kept in static fields.
 */
using UnityEngine;

namespace Scenario.ScenarioMethods.Intro
{
	class CreateNickname : ScenarioMethod {
		public override string GetID(){
			return "createNickname";
		}

		protected override bool IsBlockMethod(){
			return true;
		}

		bool isSkip = false;
		public CreateNickname(){
			// The UI is built only when the static reference is null. Unity reports a destroyed
			// object as null, so once Release's destroy has taken effect, the next construction
			// builds a new UI.
			if(prefab == null){
				prefab = GameObject.Instantiate(AcSingleton<AcResourceManager>.Instance.LoadPrefab("CreateNicknameUI")) as GameObject;
				prefab.transform.parent = MonoBehaviourInstance<ScenarioManager>.Instance.transform;
				prefab.transform.localScale = Vector3.one;				
				prefab.name = "CreateNicknameUI";
				createNicknameUI = AcGameObject.FindComponent<ScenarioUI.CreateNicknameUI>(MonoBehaviourInstance<ScenarioManager>.Instance.transform, "CreateNicknameUI");
				createNicknameUI.SetTutorialFlag();
			}
		}

		public override void Start(JobContext context) {
			if (string.IsNullOrEmpty(AcSingleton<AcPlayerInfo>.Instance.p_user.nickname)) {
				AcSingleton<EventLogger>.Instance.LogNickNameEnter();
				createNicknameUI.OnClickShowNickNamePopUp();
			} else {
				isSkip =true;
			}
		}
		public override bool Update(JobContext context){
			if(isSkip){
				return true;
			}
			if(createNicknameUI.nicknameFinish){
				// The flag is cleared before finishing because the UI is shared. Without this, a
				// later run of this step would see the old flag and end at once.
				createNicknameUI.nicknameFinish = false;
				return true;
			}
			return false;
		}

		public override void Release(){
			GameObject.Destroy(prefab);
		}

		static GameObject prefab = null;
		static ScenarioUI.CreateNicknameUI createNicknameUI = null;
	}
}
