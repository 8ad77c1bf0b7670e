// Stand-in for NGUI's EventDelegate: a callback kept in the widgets' event lists, either a delegate or a method
// found by name on a MonoBehaviour and called with its parameters.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	public object[] parameters;

	Callback mCallback;

	public EventDelegate() { }
	// A MonoBehaviour's method is kept as its target and name too, as NGUI keeps it, so a copy of the widget calls it.
	public EventDelegate(Callback call)
	{
		mCallback = call;
		if (call != null && call.Target is MonoBehaviour owner)
		{
			target = owner;
			methodName = call.Method.Name;
		}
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

	public void Execute()
	{
		if (mCallback != null)
		{
			mCallback();
			return;
		}
		if (target == null || string.IsNullOrEmpty(methodName)) return;
		MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (method != null) method.Invoke(target, parameters?.Select(p => p is Parameter bound ? bound.value : p).ToArray());
	}

	// A parameter bound to a member of an object, read when the delegate runs (a control's value, say).
	public class Parameter
	{
		public Object obj;
		public string field;

		public object value
		{
			get
			{
				System.Type type = obj.GetType();
				PropertyInfo property = type.GetProperty(field);
				return property != null ? property.GetValue(obj) : type.GetField(field)?.GetValue(obj);
			}
		}
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
			if (del != null) del.Execute();
	}

	public static void Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return;
		list.Clear();
		list.Add(new EventDelegate(callback));
	}

	public static void Set(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return;
		list.Clear();
		list.Add(del);
	}

	public static void Add(List<EventDelegate> list, Callback callback)
	{
		if (list != null && !list.Exists(d => d != null && d.mCallback == callback)) list.Add(new EventDelegate(callback));
	}
}
