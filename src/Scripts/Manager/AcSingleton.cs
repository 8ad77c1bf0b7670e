using UnityEngine;

/// <summary>
/// 매니저 싱글톤: 처음 부를 때 한 번 만든다. MonoBehaviour 매니저는 씬이 바뀌어도 남는 오브젝트에 붙는다.
/// 매니저는 엔진 오브젝트라서 Instantiate/Destroy/DontDestroyOnLoad를 바로 쓴다.
/// </summary>
public class AcSingleton<T> : Object where T : class, new()
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				if (typeof(MonoBehaviour).IsAssignableFrom(typeof(T)))
				{
					GameObject go = new GameObject(typeof(T).Name);
					Object.DontDestroyOnLoad(go);
					_instance = go.AddComponent(typeof(T)) as T;
				}
				else
				{
					_instance = new T();
				}
			}
			return _instance;
		}
	}
}
