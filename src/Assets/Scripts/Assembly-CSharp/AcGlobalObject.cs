/*
 * Keeps one persistent object that measures unscaled real time between frames and ticks the UI and
 * tutorial managers once per frame. The first instance to reach Start registers itself and
 * survives scene loads, and any later one destroys its own GameObject. Instance stays null until
 * that first Start has run.
 */
using System;
using UnityEngine;

public class AcGlobalObject : MonoBehaviour
{
	private static AcGlobalObject _Instance = null;

	private float _startTime;

	private float _deltaTime;

	public static AcGlobalObject Instance
	{
		get
		{
			return AcGlobalObject._Instance;
		}
	}

	public float p_deltaTime
	{
		get
		{
			return this._deltaTime;
		}
	}

	private void Awake()
	{
	}

	private void Start()
	{
		this._startTime = Time.realtimeSinceStartup;
		if (AcGlobalObject._Instance == null)
		{
			AcGlobalObject._Instance = this;
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		}
		else if (AcGlobalObject._Instance != this)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void Update()
	{
		// Example: a previous stamp of 10.000 s and a current one of 10.016 s give 0.016; the
		// first frame measures from the stamp taken in Start.
		this._deltaTime = Time.realtimeSinceStartup - this._startTime;
		this._startTime = Time.realtimeSinceStartup;
		AcSingleton<AcUIManager>.Instance.Update();
		AcSingleton<AcTutorialManager>.Instance.Update();
	}
}
