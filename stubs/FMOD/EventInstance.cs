// Stand-in for FMOD.Studio.EventInstance (FMOD Studio API): a handle to a playing event. The instance keeps its
// volume, pause, timeline position and playback state; nothing sounds. A released instance lives on, its handle valid,
// while it plays; once stopped, the next update (frame) destroys it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FMOD.Studio
{
	public struct EventInstance
	{
		private class State
		{
			public string path;
			public float volume = 1f;
			public bool paused;
			public bool playing;
			public float timelinePosition;
			public int released = -1, stopped;   // the frames release() and the last stop() came in
		}

		private static readonly Dictionary<IntPtr, State> _states = new Dictionary<IntPtr, State>();
		private static long _lastHandle;

		public IntPtr handle;

		private static bool Destroyed(State s)
		{
			return s.released >= 0 && !s.playing && Time.frameCount > Math.Max(s.released, s.stopped);
		}

		internal static EventInstance Create(string path)
		{
			foreach (var dead in new List<KeyValuePair<IntPtr, State>>(_states))
				if (Destroyed(dead.Value))
					_states.Remove(dead.Key);
			var instance = new EventInstance { handle = new IntPtr(++_lastHandle) };
			_states[instance.handle] = new State { path = path };
			return instance;
		}

		internal static void ReleaseAll()
		{
			_states.Clear();
		}

		internal static IEnumerable<string> Playing()
		{
			foreach (State s in _states.Values)
				if (s.playing && !s.paused)
					yield return s.path;
		}

		private State state
		{
			get
			{
				State s;
				return _states.TryGetValue(handle, out s) && !Destroyed(s) ? s : null;
			}
		}

		public bool isValid()
		{
			return state != null;
		}

		private RESULT Apply(Action<State> change)
		{
			var s = state;
			if (s == null)
				return RESULT.ERR_INVALID_HANDLE;
			change(s);
			return RESULT.OK;
		}

		public RESULT start()
		{
			return Apply(s => { s.playing = true; });
		}

		public RESULT stop(STOP_MODE mode)
		{
			return Apply(s => { s.playing = false; s.stopped = Time.frameCount; });
		}

		public RESULT release()
		{
			return Apply(s => { s.released = Time.frameCount; });
		}

		public RESULT setVolume(float volume)
		{
			return Apply(s => { s.volume = volume; });
		}

		public RESULT setPaused(bool paused)
		{
			return Apply(s => { s.paused = paused; });
		}

		public RESULT getPaused(out bool paused)
		{
			var s = state;
			paused = s != null && s.paused;
			return s == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
		}

		public RESULT setTimelinePositionBySecond(float seconds)
		{
			return Apply(s => { s.timelinePosition = seconds; });
		}

		public RESULT getDescription(out EventDescription description)
		{
			var s = state;
			description = new EventDescription { path = s == null ? null : s.path };
			return s == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
		}
	}
}
