/*
 * Persistent singleton that paces observer log polling. StartProgress either starts at once when
 * coming from the title, or shows a door animation and counts down to game start. Update then
 * requests logs from Ingame_Socket whenever remainTick drops below zero. Each response sets the
 * play clock, sends time to the spectator event manager and queues the battle actions. It requests
 * again at once while moreData is set.
 */
using BlackSurvival.Model;
using BlackSurvival.Model.Spectator;
using System;
using UnityEngine;

public class SpectatorLogProcess : SingletonMonoBehaviour<SpectatorLogProcess>
{
	private const float REQUEST_INTERVAL = 0.5f;

	private const float REMAIN_START_TIME = 30f;

	private float tick;

	private float remainTick;

	private double _playTime;

	private DateTime _nowDateTime;

	private bool startDelay;

	private bool isStart;

	private bool startLogProgress;

	private bool readyGame;

	private SpectatorQueueManager queueManager;

	private Action callback;

	public void ReadyGame()
	{
		readyGame = true;
	}

	protected override void OnAwakeSingleton()
	{
		queueManager = new SpectatorQueueManager();
		UnityEngine.Object.DontDestroyOnLoad(this);
	}

	public void StartProgress(Action callback)
	{
		if (Spectator.inst.FromTitle)
		{
			if (DoorAnimationManager.inst != null)
			{
				DoorAnimationManager.inst.PlayEnd();
			}
			readyGame = true;
			_nowDateTime = DateTime.UtcNow;
			remainTick = 0f;
			callback?.Invoke();
		}
		else
		{
			this.callback = callback;
			DoorAnimationManager.inst.PlayIdle();
			AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.INTRO_BGM);
			// remainTick counts down only once readyGame is set, so polling waits for ReadyGame.
			remainTick = 0.5f;
			startDelay = true;
		}
		isStart = true;
	}

	private void Update()
	{
		if (!isStart)
		{
			return;
		}
		tick = Time.deltaTime;
		if (readyGame)
		{
			remainTick -= tick;
		}
		if (Spectator.inst.FromTitle)
		{
			remainTick -= tick;
			if (!startLogProgress)
			{
				startLogProgress = true;
			}
		}
		else if (startDelay)
		{
			if (readyGame)
			{
				TimeSpan timeSpan = DateTime.UtcNow - _nowDateTime;
				// _playTime is negative before the start, so this gives the seconds left minus the
				// time since the last response, e.g. -12000 with 2.5 s elapsed gives 9.5, shown as
				// 9.
				double num = _playTime * -0.001;
				if (num > 0.0)
				{
					num -= timeSpan.TotalSeconds;
				}
				if (num < 0.0)
				{
					startLogProgress = true;
					startDelay = false;
					if (DoorAnimationManager.inst != null)
					{
						DoorAnimationManager.inst.PlayEnd();
					}
					if (callback != null)
					{
						callback();
						callback = null;
					}
				}
				else if (num > 0.0)
				{
					DoorAnimationManager.inst.ChangeLabel(LocalizationDB.StringFormat("SB_OM_002", Mathf.FloorToInt((float)num)));
				}
			}
			else
			{
				DoorAnimationManager.inst.ChangeLabel(LocalizationDB.Dynamic("다른 플레이어들을 기다리고 있습니다."));
			}
		}
		if (!(remainTick < 0f) || Ingame_Socket.Instance == null)
		{
			return;
		}
		_RequestObserberLog();
	}

	private void _RequestObserberLog()
	{
		Ingame_Socket.Instance.RequestObserverLog(delegate(ObserverActionResult result)
		{
			_nowDateTime = DateTime.UtcNow;
			_playTime = (result.curDtm - result.startDtm).TotalMilliseconds;
			Spectator.inst?.eventManager.OnUpdateTime?.Invoke(new DateTime().AddMilliseconds(_playTime));
			Spectator.inst?.eventManager.UpdateServerTime(_playTime);
			// startLogProgress stays false while the pre-start countdown runs.
			queueManager.Enqueue(result.battleActionList, startLogProgress, _playTime);
			if (result.moreData)
			{
				_RequestObserberLog();
			}
		});
		// Reset as soon as a request is sent; requests for more data are chained inside the
		// callback instead of waiting for this interval.
		remainTick = 0.5f;
	}

	public void Destroy()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
