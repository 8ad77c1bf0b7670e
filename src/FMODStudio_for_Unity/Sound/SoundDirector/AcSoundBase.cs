/*
 * Base for sound players that share a sound manager reference and a volume, with helpers to
 * create, start, stop and release FMOD event instances. Instances started with auto-release stay
 * in eventList for a fixed time, which lets PauseAllSound, ResumeAllSound and StopAllSound act on
 * them; instances started without it are not tracked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FMODUnity;
using FMOD.Studio;

public class AcSoundBase
{
	protected AcSoundManager soundManager;
	protected float soundVolume;
	protected List<EventInstance> eventList = new List<EventInstance>();// 플레이중인 사운드를 관리

	public AcSoundBase(AcSoundManager soundManager, float volume)
	{
		this.soundManager = soundManager;
		soundVolume = volume;
		SetVolume(volume);
	}

	/// <summary>
	/// 사운드 플레이 메서드
	/// </summary>
	/// <param name="soundInstance"></param>
	/// <param name="isAutoRelease"></param>
	/// <param name="releaseTime"></param>
	protected void PlaySound(EventInstance soundInstance, bool isAutoRelease = false, float releaseTime = 5f)
	{
		if (!soundInstance.isValid())
			return;

		// The volume is applied when the instance starts; the base SetVolume only stores the
		// value, so a later change does not reach instances already started.
		if (!isAutoRelease)
		{
			soundInstance.setVolume(soundVolume);
			soundInstance.start();
		}
		else
		{
			// Unity runs the coroutine body up to its first yield inside StartCoroutine, so the
			// sound starts now; the coroutine is hosted on AcGlobalObject.
			AcGlobalObject.Instance.StartCoroutine(AutoRelease(soundInstance, releaseTime));
		}
	}

	protected virtual void PlaySound(EventInstance soundInstance, int timeline, bool isAutoRelease = false, float releaseTime = 5f)
	{
		if (soundInstance.isValid())
		{
			soundInstance.setTimelinePositionBySecond(timeline);
			PlaySound(soundInstance, isAutoRelease, releaseTime);
		}
	}

	protected void StopSound(EventInstance soundInstance, STOP_MODE stopMode = STOP_MODE.IMMEDIATE)
	{
		if (soundInstance.isValid())
		{
			soundInstance.stop(stopMode);
			soundInstance.release();
		}
	}

	protected IEnumerator AutoRelease(EventInstance soundInstance, float releaseTime = 5f)
	{
		if (soundInstance.isValid())
		{
			soundInstance.setVolume(soundVolume);
			soundInstance.start();
			eventList.Add(soundInstance);
		}

		// After releaseTime the instance is cut off immediately whatever its length, so the
		// duration passed in decides how much of it is heard.
		yield return new WaitForSeconds(releaseTime);

		if (soundInstance.isValid())
		{
			soundInstance.stop(STOP_MODE.IMMEDIATE);
			soundInstance.release();
			eventList.Remove(soundInstance);
		}
	}

	protected EventInstance CreateInstance(string path)
	{
		return RuntimeManager.CreateInstance(path, AcGlobalObject.Instance.transform);
	}

	/// <summary>
	/// Returns an instance with a zero handle, which the isValid checks throughout treat as nothing
	/// to play.
	/// </summary>
	protected EventInstance CreateNullInstance()
	{
		return new EventInstance() { handle = System.IntPtr.Zero };
	}

	/// <summary>
	/// 인터페이스
	/// </summary>
	/// <param name="volume"></param>
	public virtual void SetVolume(float volume)
	{
		soundVolume = volume;
	}

	public virtual void ResumeAllSound()
	{
		// resume sound when app focused
		if (eventList.Count > 0)
		{
			eventList.ForEach(e =>
			{
				bool paused;

				// Only instances that report paused with an OK result are unpaused.
				if (e.isValid() && e.getPaused(out paused) == FMOD.RESULT.OK && paused)
					e.setPaused(false);
			});
		}
	}

	public virtual void PauseAllSound()
	{
		// pause sound when app unfocused
		if (eventList.Count > 0)
		{
			eventList.ForEach(e =>
			{
				if (e.isValid())
					e.setPaused(true);
			});
		}
	}

	public virtual void StopAllSound()
	{
		// stop and release all when app destroyed, scene changed
		if(eventList.Count > 0)
		{
			// Entries are stopped and released without a validity check, and the list is then
			// cleared.
			eventList.ForEach(e =>
			{
				e.stop(STOP_MODE.IMMEDIATE);
				e.release();
			});

			eventList.Clear();
		}
	}
}
