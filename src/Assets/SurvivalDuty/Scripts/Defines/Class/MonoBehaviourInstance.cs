/*
 * A per-type singleton base for scene components. The first read of inst looks the object up in
 * the scene, and Awake registers this object. OnDestroy clears the reference only when it still
 * points to this object. Subclasses hook in through _Awake and _OnDestroy.
 */
using UnityEngine;

/// <summary>
/// 씬에 하나 있는 컴포넌트를 inst/Instance로 찾는다.
/// </summary>
public class MonoBehaviourInstance<T> : MonoBehaviour where T : MonoBehaviourInstance<T>
{
    private static T _instance;

    public static T inst
    {
        get
        {
            if (_instance == null)
            {
                // Returns null when no such object exists in the scene.
                _instance = (T)FindObjectOfType(typeof(T));
            }
            return _instance;
        }
    }

    public static T Instance { get { return inst; } }

    public static T instance { get { return inst; } }

    protected virtual void _Awake()
    {
    }

    protected virtual void _OnDestroy()
    {
    }

    void Awake()
    {
        // A second instance is logged but still replaces the stored one.
        if (_instance != null && _instance != this)
        {
            AcLogger.LogError("MonoBehaviourInstance could not make duplicated instance. name = {0}", _instance.name);
        }
        _instance = this as T;
        _Awake();
    }

    void OnDestroy()
    {
        _OnDestroy();
        // Keeps a newer instance registered when an older duplicate is destroyed.
        if (_instance == this)
        {
            _instance = null;
        }
    }
}
