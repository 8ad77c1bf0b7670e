// Stand-in for NGUI's EventDelegate: a callback kept in the widgets' event lists, either a delegate or a method
// found by name on a MonoBehaviour and called with its parameters.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	public class Parameter
	{
		public Object obj;
		public string field;

		public Parameter() { }
		public Parameter(Object obj, string field) { this.obj = obj; this.field = field; }

		public object value
		{
			get
			{
				if (obj == null || string.IsNullOrEmpty(field)) return obj;
				System.Type t = obj.GetType();
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				FieldInfo fi = t.GetField(field, flags);
				if (fi != null) return fi.GetValue(obj);
				PropertyInfo pi = t.GetProperty(field, flags);
				return pi != null ? pi.GetValue(obj) : null;
			}
		}
	}

	public MonoBehaviour target;
	public string methodName;
	public Parameter[] parameters;
	public bool oneShot;

	Callback mCallback;

	public EventDelegate() { }
	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	public bool isValid { get { return mCallback != null || (target != null && !string.IsNullOrEmpty(methodName)); } }

	public bool Execute()
	{
		if (mCallback != null)
		{
			mCallback();
			return true;
		}
		if (target == null || string.IsNullOrEmpty(methodName)) return false;
		MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (method == null) return false;
		object[] args = null;
		if (parameters != null && parameters.Length > 0)
		{
			args = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; ++i) args[i] = parameters[i].value;
		}
		method.Invoke(target, args);
		return true;
	}

	public void Set(MonoBehaviour target, string methodName)
	{
		Clear();
		this.target = target;
		this.methodName = methodName;
	}

	public void Clear()
	{
		mCallback = null;
		target = null;
		methodName = null;
		parameters = null;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del == null) { list.RemoveAt(i); continue; }
			del.Execute();
			if (i >= list.Count) break;
			if (list[i] != del) continue;
			if (del.oneShot) list.RemoveAt(i);
			else ++i;
		}
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate(callback);
		Set(list, del);
		return del;
	}

	public static void Set(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return;
		list.Clear();
		list.Add(del);
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot = false)
	{
		EventDelegate del = new EventDelegate(callback) { oneShot = oneShot };
		Add(list, del, oneShot);
		return del;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot = false)
	{
		if (list == null || ev == null) return;
		foreach (EventDelegate d in list)
			if (d != null && d.Equals(ev)) return;
		ev.oneShot = oneShot || ev.oneShot;
		list.Add(ev);
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		return list.RemoveAll(d => d != null && d.mCallback == callback) > 0;
	}

	public static bool Remove(List<EventDelegate> list, EventDelegate ev)
	{
		return list != null && list.Remove(ev);
	}

	public override bool Equals(object obj)
	{
		EventDelegate other = obj as EventDelegate;
		if (other == null) return false;
		if (mCallback != null) return mCallback == other.mCallback;
		return other.mCallback == null && target == other.target && methodName == other.methodName;
	}

	public override int GetHashCode()
	{
		return mCallback != null ? mCallback.GetHashCode() : (methodName ?? "").GetHashCode();
	}
}
