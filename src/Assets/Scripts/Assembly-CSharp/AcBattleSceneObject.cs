/*
 * On scene start, builds the scene UI and switches the UI manager to the battle screen.
 */
using UnityEngine;

public class AcBattleSceneObject : MonoBehaviour
{
	private void Awake()
	{
	}

	private void Start()
	{
		AcSingleton<AcUIManager>.Instance.CreateSceneUI();
		AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.B_Battle, AcE_UI_PART.None);
	}

	private void Update()
	{
	}
}
