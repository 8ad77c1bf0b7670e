// Stand-in for Unity engine's player loop: runs frames of 1/60 s (the input's state, Start, Update, coroutines, Invoke,
// LateUpdate, the GUI's key events, end of frame, destruction) for the host and the tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class EngineLoop
	{
		public const float FrameTime = 1f / 60f;

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float at, repeat;
		}

		internal static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> _invokes = new List<Invocation>();
		internal static readonly List<Task> _pending = new List<Task>();
		internal static readonly List<(Task task, AsyncOperation op)> _operations = new List<(Task, AsyncOperation)>();
		static readonly List<(Object obj, float at)> _destroy = new List<(Object, float)>();
		static bool _quit;

		// The player quits: the live behaviours hear of it (OnApplicationQuit) and no frame runs after this one.
		internal static void Quit()
		{
			Message("OnApplicationQuit");
			_quit = true;
		}

		internal static void DestroyLater(Object obj, float delay)
		{
			_destroy.Add((obj, Time.time + delay));
		}

		public static void Step()
		{
			if (_quit) return;
			lock (_pending)
			{
				_pending.RemoveAll(t => t.IsCompleted);
				Task[] waiting = _pending.Concat(_operations.Select(o => o.task)).ToArray();
				// Blocks for up to one frame's 16 ms until a pending task finishes, when none has
				// yet; Unity's loop never waits on tasks.
				if (waiting.Length > 0 && !waiting.Any(t => t.IsCompleted)) Task.WaitAny(waiting, (int)(FrameTime * 1000));
				foreach (var o in _operations.Where(o => o.task.IsCompleted).ToList())
				{
					_operations.Remove(o);
					o.op.Finish();
				}
			}
			SceneManagement.SceneManager.LoadPending();
			Time.frameCount++;
			// Time advances a fixed 1/60 s per Step whatever the wall clock, unlike Unity, which
			// measures each real frame; with timeScale 0.5, deltaTime is 1/120 s.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time._unscaledTime += FrameTime;
			Time._time += Time.deltaTime;
			var keys = Input.NextFrame();

			foreach (MonoBehaviour mb in _behaviours.ToList())
				if (!mb._started && mb.isActiveAndEnabled)
				{
					mb._started = true;
					if (MonoBehaviour.Call(mb, "Start") is System.Collections.IEnumerator routine) mb.StartCoroutine(routine);
				}
			Message("Update");
			RunCoroutines(false);
			foreach (Invocation i in _invokes.Where(i => Time.time >= i.at).ToList())
			{
				if (i.owner == null || i.repeat <= 0f) _invokes.Remove(i);
				else i.at += i.repeat;
				if (i.owner != null && i.owner.gameObject.activeInHierarchy) MonoBehaviour.Call(i.owner, i.method);
			}
			Message("LateUpdate");
			// OnGUI runs only on frames with a key event, once per key; Unity also calls it every
			// frame for its Layout and Repaint events and for mouse events.
			foreach (var (key, down) in keys)
				if (key < KeyCode.Mouse0)
				{
					Event.current = new Event { isKey = true, keyCode = key };
					Message("OnGUI");
					Event.current = null;
				}
			RunCoroutines(true);
			foreach (var d in _destroy.Where(d => Time.time >= d.at).ToList())
			{
				_destroy.Remove(d);
				Object.DestroyImmediate(d.obj);
			}
		}

		static void Message(string name)
		{
			foreach (MonoBehaviour mb in _behaviours.ToList())
				if (mb._started && mb.isActiveAndEnabled) MonoBehaviour.Call(mb, name);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in _coroutines.Where(c => c.Ready(endOfFrame)).ToList()) c.Resume();
		}

		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++) Step();
		}

		public static void RunFor(float seconds)
		{
			Run(Mathf.CeilToInt(seconds / FrameTime - 0.001f));
		}

		public static bool RunUntil(Func<bool> done, int maxFrames)
		{
			for (int i = 0; i < maxFrames && !done() && !_quit; i++) Step();
			return done();
		}

		// What outlives a scene but not the player: the sound system's state, released when the engine stops.
		internal static event Action Stopped;

		public static void Reset()
		{
			Stopped?.Invoke();
			foreach (GameObject go in GameObject._all.OrderBy(g => g.transform.parent != null).ToList()) go.DestroyNow();
			_behaviours.Clear();
			_coroutines.Clear();
			_invokes.Clear();
			_destroy.Clear();
			_operations.Clear();
			SceneManagement.SceneManager.Reset();
			Resources.Clear();
			FMOD.Studio.EventInstance.ReleaseAll();
			Time._time = Time._unscaledTime = 0;
			Time.deltaTime = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Input.Reset();
			_quit = false;
		}
	}
}
