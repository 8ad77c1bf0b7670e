/*
 * Pools instances of prefabs by file name. push loads the template through AcResourceManager on
 * first use, caches it, and adds one fresh instance to that name's idle queue. Load hands out an
 * idle instance, pushing one first if the queue is empty, and records it in the active list.
 * Restore moves an instance from active back to idle, using the instance's name as the key. Clear
 * destroys every idle and active instance but only drops the templates.
 */
using UnityEngine;
using System.Collections.Generic;

public class AcObjectPool<T> where T : Object
{
    private AcE_RESOURCE_TYPE _resource_type;

    /// <summary>
    /// Templates per file name; push adds an entry for a name to all three dictionaries together.
    /// </summary>
    Dictionary<string, T> _obj_resources = new Dictionary<string, T>();
    Dictionary<string, Queue<T>> _obj_pool = new Dictionary<string, Queue<T>>();
    Dictionary<string, List<T>> _obj_active = new Dictionary<string, List<T>>();

    public AcObjectPool(AcE_RESOURCE_TYPE resource_type)
    {
        _resource_type = resource_type;
    }

    public Dictionary<string, List<T>> GetActiveList()
    {
        return _obj_active;
    }

    public void Clear()
    {
        _obj_resources.Clear();

        var resEnumerator = _obj_pool.GetEnumerator();
        while (resEnumerator.MoveNext())
        {
            var queue = resEnumerator.Current.Value;

            while(queue.Count > 0)
            {
                var obj = queue.Dequeue();

                if (obj != null)
                    Object.Destroy(obj);
            }

            queue.Clear();
        }

        _obj_pool.Clear();

        var activeEnumerator = _obj_active.GetEnumerator();
        while(activeEnumerator.MoveNext())
        {
            var list = activeEnumerator.Current.Value;

            for(int i = 0; i < list.Count; ++i)
            {
                if (list[i] != null)
                    Object.Destroy(list[i]);
            }

            list.Clear();
        }

        _obj_active.Clear();
    }

    public bool push(string fileName)
    {
        T resInfo = null;

        if (_obj_resources.ContainsKey(fileName) == false)
        {
            GameObject resObj = AcSingleton<AcResourceManager>.Instance.LoadPrefab(fileName);

            if (resObj == null)
                return false;

            // Only the GameObject resource type yields a template; for any other type resInfo
            // stays null and push fails.
            switch(_resource_type)
            {
                case AcE_RESOURCE_TYPE.GameObject:
                    resInfo = resObj as T;
                    break;
            }

            if(resInfo == null)
            {
                AcLogger.LogError(fileName + "not found component");
                return false;
            }

            _obj_resources.Add(fileName, resInfo);
            _obj_pool.Add(fileName, new Queue<T>());
            _obj_active.Add(fileName, new List<T>());
        }
        else
        {
            resInfo = _obj_resources[fileName];
        }

        T new_obj = Object.Instantiate(resInfo);
        // Copying the template name drops Unity's "(Clone)" suffix so Restore can look the
        // instance up by name. This matches a pool key only when the file name equals the prefab
        // name.
        new_obj.name = resInfo.name;

        _obj_pool[fileName].Enqueue(new_obj);
        return true;
    }

    public T Load(string fileName)
    {
        // An empty idle queue grows by exactly one instance, which this Load then takes at once.
        if (_obj_pool.ContainsKey(fileName) == false || _obj_pool[fileName].Count == 0)
        {
            if (push(fileName) == false)
                return default(T);
        }

        var obj = _obj_pool[fileName].Dequeue();
        _obj_active[fileName].Add(obj);

        return obj;
    }

    public void Restore(T t)
    {
        // Fast path when the instance name is a pool key. Restoring an instance that is already
        // idle only logs a warning.
        if (_obj_active.ContainsKey(t.name))
        {
            if (_obj_pool[t.name].Contains(t) == false)
            {
                _obj_pool[t.name].Enqueue(t);
                _obj_active[t.name].Remove(t);
            }
            else
                AcLogger.LogWarning("잘못된 Restore 요청 입니다(중복)");
        }
        else
        {
            // Slow path for names that are not keys, such as key "Hero.prefab" with prefab name
            // "Hero". The active lists are searched by reference, and the instance is renamed to
            // its key so later Restores take the fast path. An instance found nowhere is left
            // untouched.
            var enumerator = _obj_active.GetEnumerator();
            while(enumerator.MoveNext())
            {
                var list = enumerator.Current.Value;

                for(int index = 0; index < list.Count; ++index)
                {
                    if (list[index] == t)
                    {
                        t.name = enumerator.Current.Key;
                        _obj_pool[enumerator.Current.Key].Enqueue(t);
                        list.RemoveAt(index);

                        break;
                    }
                }
            }
        }
    }
}
