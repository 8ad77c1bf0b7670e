// Stand-in for UnityEngine.MonoBehaviour (Unity engine): the game's scripts, their lifecycle messages found by name
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy), Invoke and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
		internal bool _awoken, _on, _started;

		internal static MethodInfo Find(Type type, string name)
		{
			if (_methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			return _methods[(type, name)] = m;
		}

		internal static object Call(object target, string name)
		{
			MethodInfo m = Find(target.GetType(), name);
			return m == null ? null : Call(target, m, null);
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		internal void Wake()
		{
			if (!_awoken)
			{
				_awoken = true;
				EngineLoop._behaviours.Add(this);
				Call(this, "Awake");
				if (_destroyed || !gameObject.activeInHierarchy) return;
			}
			if (_enabled && !_on)
			{
				_on = true;
				Call(this, "OnEnable");
			}
		}

		internal void Sleep(bool deactivated)
		{
			if (deactivated) StopAllCoroutines();
			if (!_on) return;
			_on = false;
			Call(this, "OnDisable");
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			EngineLoop._coroutines.Add(c);
			c.Resume();
			return c;
		}

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			// A name with no matching method throws InvalidOperationException from First here,
			// whereas Unity logs that the coroutine couldn't be started and returns null.
			MethodInfo m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.First(x => x.Name == methodName && x.GetParameters().Length == (value == null ? 0 : 1));
			Coroutine c = StartCoroutine((IEnumerator)m.Invoke(this, value == null ? null : new[] { value }));
			if (c != null) c._methodName = methodName;
			return c;
		}

		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
		public void StopCoroutine(IEnumerator routine) { Stop(c => c._root == routine); }
		public void StopCoroutine(string methodName) { Stop(c => c._methodName == methodName); }
		public void StopAllCoroutines() { Stop(c => true); }

		void Stop(Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in EngineLoop._coroutines.Where(c => c._owner == this && which(c)).ToList()) c.Stop();
		}

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineLoop._invokes.Add(new EngineLoop.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke() { EngineLoop._invokes.RemoveAll(i => i.owner == this); }
		public void CancelInvoke(string methodName) { EngineLoop._invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
		public bool IsInvoking() { return EngineLoop._invokes.Any(i => i.owner == this); }
		public bool IsInvoking(string methodName) { return EngineLoop._invokes.Any(i => i.owner == this && i.method == methodName); }
	}
}
