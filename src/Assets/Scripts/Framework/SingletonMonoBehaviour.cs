/*
 * Keeps one instance of T per scene. Instance first searches the scene, and if nothing is found it
 * creates a GameObject named after T and adds the component. Awake registers the first instance
 * and destroys the GameObjects of later duplicates. OnDestroy clears the reference only for the
 * registered instance, and the virtual hooks run at both points.
 */
using UnityEngine;

/// <summary>
/// 씬의 컴포넌트를 Instance로 찾고, 없으면 오브젝트를 만들어 붙인다.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (T)FindObjectOfType(typeof(T));
			}
			if (_instance == null)
			{
				_instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return _instance;
		}
	}

	protected virtual void OnAwakeSingleton()
	{
	}

	protected virtual void OnDestroySingleton()
	{
	}

	void Awake()
	{
		if (_instance != null && _instance != this)
		{
			// The duplicate's whole GameObject is destroyed, not just the component.
			Destroy(gameObject);
			return;
		}
		_instance = this as T;
		OnAwakeSingleton();
	}

	void OnDestroy()
	{
		// Lets a destroyed duplicate leave the registered instance in place.
		if (_instance != this)
			return;
		OnDestroySingleton();
		_instance = null;
	}
}
