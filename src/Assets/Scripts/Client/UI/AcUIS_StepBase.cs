/*
 * Base class for one step of the start scene. Awake runs the subclass hook and then hides the
 * object. Excute shows the object, stores the scene and calls _Excute. A subclass finishes by
 * calling End, which advances the scene and hides the object again. SetStateUI and End use the
 * scene stored by Excute, so they only work after Excute has run.
 */
using System.Collections;
using UnityEngine;

public class AcUIS_StepBase : MonoBehaviour
{
	protected AcUIS_StartSceneUI _scene;

	private void Awake()
	{
		this._Awake();
		this.gameObject.SetActive(false);
	}

	public void Excute(AcUIS_StartSceneUI scene)
	{
		AcLogger.Log("<========================= Excute Step " + gameObject.name);
		this.gameObject.SetActive(true);
		_scene = scene;
		this._Excute();
	}

	protected void End()
	{
		AcLogger.Log("<========================= Success Step " + gameObject.name);
		_scene.NextStep();
		this.gameObject.SetActive(false);
	}

	protected void SetStateUI(string lblState)
	{
		_scene.ChangeStateUI(lblState);
	}

	protected void DelayCall(System.Action delayAction, float delay = 1)
	{
		StartCoroutine(DelayActionCoroutine(delayAction, delay));
	}

	private IEnumerator DelayActionCoroutine(System.Action action, float delay)
	{
		yield return new WaitForSeconds(delay);
		action();
	}

	protected virtual void _Awake() { }

	protected virtual void _Excute() { }
}
