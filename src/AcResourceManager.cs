/*
 * Central entry point for loading assets by file name, with caching, preloading, asynchronous
 * loading, instance pooling and atlas lookup. Init must run first: it builds one cache dictionary
 * per AcE_PRELOAD_TYPE value, a GameObject pool, the global instance list and an
 * AcResourcesAssetBundles backend that does the bundle loads. Load strips the directory,
 * uppercases the name and answers from the caches before asking the backend, and by default stores
 * what it gets under the None group. AddPreload queues names, and StartPreload hands them to the
 * backend, which reports results back through SetPreload.
 */
#region Using

using UnityEngine;
using System.Collections.Generic;
using System.IO;

#endregion Using

#region AcPreloadInfo Class
/// <summary>
/// One cached asset: the object, its runtime type, the uppercased file name and its preload group.
/// </summary>
public class AcPreloadInfo
{
    public AcE_PRELOAD_TYPE preloadType;
    public System.Type resType;
	public Object obj;
    public string strFileName = string.Empty;
}
#endregion AcPreloadInfo Class

#region AcAsyncLoadQueueInfo Class
/// <summary>
/// A pending asynchronous load; the callback and parameter lists are parallel, so callback i
/// receives parameter i.
/// </summary>
public class AcAsyncLoadQueueInfo
{
    public System.Type _type;
    public string _fileName = string.Empty;

    public List<LoadAsyncCallback> _completeCallList = new List<LoadAsyncCallback>();
    public List<object> _paramList = new List<object>();
}
#endregion AcAsyncLoadQueueInfo Class

#region AcResourceManager
public sealed class AcResourceManager : AcSingleton<AcResourceManager>
{
	#region Variables
	AcResource	_resources;

	/// <summary>
	/// Indexed by (int)AcE_PRELOAD_TYPE, so the enum values must run from 0 to the member count
	/// minus one.
	/// </summary>
	Dictionary<string, AcPreloadInfo>[] _dicPreloadRes;
    /// <summary>
    /// Uppercased names waiting to be preloaded, each with the group it should land in.
    /// </summary>
    Dictionary<string, AcE_PRELOAD_TYPE> _dicPreloadList = new Dictionary<string, AcE_PRELOAD_TYPE>(); 

    Dictionary<System.Type, AcObjectPool<Object>> _resourcePool = null;
	List<GameObject> _globalInstanceList = null;

	Dictionary<AcE_ATLAS_TYPE, UIAtlas> _dicPreloadAtlasList = new Dictionary<AcE_ATLAS_TYPE, UIAtlas>();

    public bool isDownload = false;
	#endregion Variables
	
	#region Functions
	public void Init()
	{
        int count = AcEnum.GetValues<AcE_PRELOAD_TYPE>().Count;
		
		// A repeated Init replaces every cache dictionary, which drops all cached assets.
		_dicPreloadRes = new Dictionary<string, AcPreloadInfo>[count];
		
		for(int i = 0; i < count; ++i)
		{
			_dicPreloadRes[i] = new Dictionary<string, AcPreloadInfo>();
		}

        // On a repeated Init the pools and the global list are kept, but their instances are
        // destroyed.
        if (_resourcePool == null)
        {
            _resourcePool = new Dictionary<System.Type, AcObjectPool<Object>>();
            _resourcePool.Add(typeof(GameObject), new AcObjectPool<Object>(AcE_RESOURCE_TYPE.GameObject));
        }
        else
            ClearPool();

		if (_globalInstanceList == null)
			_globalInstanceList = new List<GameObject>();
		else
			ClearGlobalInstantiate();

        // Each Init creates a new backend, so resources must be registered through AddResource
        // after it.
        var obj = new GameObject("ResourceObject");
        _resources = obj.AddComponent<AcResourcesAssetBundles>();
        _resources.Init();
	}

	public void AddResource(string key, AcAssetInfo asset)
	{
        // Before Init there is no backend and the call is ignored.
        if (_resources == null)
            return;

        _resources.AddResource(key, asset);
	}

    public void ClearPreload(AcE_PRELOAD_TYPE eLoadType)
	{
		int preload_index = (int)eLoadType;
		
		// Only drops the references held by this one group; the objects are not destroyed here.
		_dicPreloadRes[preload_index].Clear();

		AcLogger.Log("Clear preload - " + eLoadType.ToString());
	}

	public void ClearPool()
	{
        var enumerator = _resourcePool.GetEnumerator();
        while (enumerator.MoveNext())
		{
			enumerator.Current.Value.Clear();
		}

		AcLogger.Log("Clear pool");
	}

	public void ClearAtlas()
	{
        var allATLAS_TYPE = AcEnum.GetValues<AcE_ATLAS_TYPE>();

        foreach (var type in allATLAS_TYPE)
        {
            UIAtlas UIAtlas;

            // Cached atlas references are only dropped and nothing is destroyed, so the next
            // LoadAtlas loads the prefab again.
            if (_dicPreloadAtlasList.TryGetValue(type, out UIAtlas) == true)
            {
                if (UIAtlas != null)
                    _dicPreloadAtlasList[type] = null;

                _dicPreloadAtlasList.Remove(type);
            }
        }

        _dicPreloadAtlasList.Clear();

        AcLogger.Log("Clear atlas");
	}
	#endregion Functions
	
	#region Instantiate
	public void ClearGlobalInstantiate()
	{
		for(int i = 0; i < _globalInstanceList.Count; ++i)
		{
			if (_globalInstanceList[i] != null)
			{
				GameObject.Destroy(_globalInstanceList[i]);
				_globalInstanceList[i] = null;
			}
		}
		
		_globalInstanceList.Clear();
	}

	public void RemoveGlobalInstantiate(GameObject go)
	{
		if(go == null)
			return;
			
		// Only an object created by LoadGlobalInstantiate is destroyed; any other object is left
		// alone.
		for(int i = 0; i < _globalInstanceList.Count; ++i)
		{
			if( _globalInstanceList[i] == go)
			{
				GameObject.Destroy(_globalInstanceList[i]);
				_globalInstanceList[i] = null;
				
				_globalInstanceList.RemoveAt(i);
				break;
			}
		}
	}
	#endregion Instantiate

    public bool IsExistResource(string name)
    {
        if (_resources == null)
            return false;

        return _resources.IsExistResource(name);
    }

	#region Load/Preload
	public void SetPreload(string strUpperName, AcE_PRELOAD_TYPE eLoadType, Object obj)
	{
		// Null objects are never cached, so a failed load is tried again next time.
		if (obj == null)
			return;
		
		int preload_index = (int)eLoadType;
		
        // An existing entry under the same name in this group is kept, not replaced; the same name
        // may still sit in other groups.
        if(_dicPreloadRes[preload_index].ContainsKey(strUpperName) == false)
        {
            var preloadInfo = new AcPreloadInfo();
            preloadInfo.preloadType = eLoadType;
			preloadInfo.obj = obj;
            preloadInfo.resType = obj.GetType();
            preloadInfo.strFileName = strUpperName;
            
            _dicPreloadRes[preload_index].Add(strUpperName, preloadInfo);
        }
    }

    /// <summary>
    /// Loads everything under a Resources path into one group. Each key is the object name plus an
    /// extension picked from its runtime type, for example a GameObject named "Hero" becomes
    /// "HERO.PREFAB".
    /// </summary>
    void CollectResources(string path, int preload_index)
    {
        Object[] objs = Resources.LoadAll(path);

        var goType      = typeof(GameObject);
        var txtType     = typeof(TextAsset);
        var texType     = typeof(Texture2D);
        var shaderType  = typeof(Shader);

        foreach (var obj in objs)
        {
            string extensionStr = string.Empty;

            var type = obj.GetType();

            if (type == goType)
                extensionStr = ".prefab";
            else if(type == txtType)
                extensionStr = ".txt";
            else if(type == texType)
                extensionStr = ".png";
            else if(type == shaderType)
                extensionStr = ".shader";
            else
                continue;

            string fileName = (obj.name + extensionStr);
            fileName = fileName.ToUpper();

            if (_dicPreloadRes[preload_index].ContainsKey(fileName) == false)
            {
                var preloadInfo = new AcPreloadInfo();
                preloadInfo.preloadType = (AcE_PRELOAD_TYPE)preload_index;
                preloadInfo.obj = obj;
                preloadInfo.resType = obj.GetType();
                preloadInfo.strFileName = fileName;

                _dicPreloadRes[preload_index].Add(fileName, preloadInfo);
            }
        }
    }

    public void AddPreload(AcE_PRELOAD_TYPE load_type, List<string> file_list)
    {
        foreach (var file_name in file_list)
        {
            AddPreload(load_type, file_name);
        }
    }

    public void AddPreload(AcE_PRELOAD_TYPE eLoadType, string strFileName)
    {
        string file_name_upper = strFileName.ToUpper();
        // A name that is already pending, or already cached in any group, is not added a second
        // time.
        if (_dicPreloadList.ContainsKey(file_name_upper))
            return;

        foreach (var dic in _dicPreloadRes)
        {
            if (dic.ContainsKey(file_name_upper))
                return;
        }

        _dicPreloadList.Add(file_name_upper, eLoadType);
    }

    public void StartPreload()
    {
        if (_resources == null)
            return;

        if (_dicPreloadList.Count == 0)
            return;

        // The backend queues one asynchronous load per pending name and passes each non-null
        // result to SetPreload with its pending group.
        _resources.StartPreload(_dicPreloadList, SetPreload);
    }

    public bool IsPreloadComplete()
    {
        return _dicPreloadList.Count == 0;
    }

    /// <summary>
    /// Returns true in every path, including before Init when nothing is queued.
    /// </summary>
    public bool AddAsyncLoadData(string strFileName, LoadAsyncCallback completeCall = null, object call_param = null,  bool is_add = true)
    {
        if (_resources == null)
            return true;

        string fileUpper = strFileName.ToUpper();

        var async_info = _resources.GetAsyncInfo(fileUpper);
        // With is_add true, a request for a name that is already queued or running gets the
        // callback appended instead of causing a second load. With is_add false, a new queue entry
        // is always made.
        if (async_info != null && is_add)
        {
            if (completeCall != null)
            {
                async_info._completeCallList.Add(completeCall);
                async_info._paramList.Add(call_param);
            }
        }
        else
        {
            AcAsyncLoadQueueInfo asyncLoadQueueInfo = new AcAsyncLoadQueueInfo();
            asyncLoadQueueInfo._fileName = fileUpper;
            if (completeCall != null)
            {
                asyncLoadQueueInfo._completeCallList.Add(completeCall);
                asyncLoadQueueInfo._paramList.Add(call_param);
            }

            _resources.AddAsyncLoadData(asyncLoadQueueInfo);
        }

        return true;
    }

    public bool IsPreload(string file_name)
    {
        if (_resources == null)
            return false;

        string fileUpper = file_name.ToUpper();

        // Case-insensitive check across all groups; always false before Init.
        foreach (var dic in _dicPreloadRes)
        {
            if (dic.ContainsKey(fileUpper))
                return true;
        }

        return false;
    }

    public void ClearAsyncList()
    {
        if (_resources == null)
            return;

        _resources.ClearAsyncList();
    }

    public Object Load(string fileName, bool setPreload = true)
	{
        if (_resources == null)
            return null;

        // An empty name returns null before any lookup; a null name throws here.
        if(fileName.Length <= 0)
            return null;

        // For example "ui/Icon.png" is looked up as "ICON.PNG", and the first group in enum order
        // that holds it wins.
        fileName = Path.GetFileName(fileName);
        string fileUpper = fileName.ToUpper();

        AcPreloadInfo preloadInfo = null;
        foreach(var dic in _dicPreloadRes)
        {
            if (dic.TryGetValue(fileUpper, out preloadInfo))
                return preloadInfo.obj;
        }

        // Synchronous backend load, which returns null while the same name is waiting in the async
        // queue.
        var res = _resources.Load(fileUpper);

        // Caches the result under the None group; SetPreload ignores a null result.
        if (setPreload)
            SetPreload(fileUpper, AcE_PRELOAD_TYPE.None, res);

        if (res == null)
        {
            AcLogger.LogError("Resource is null - " + fileName);
        }

        return res;
	}
	
	public Texture LoadTexture(string fileName, bool setPreload = true)
	{
		return LoadImage(fileName, setPreload) as Texture;
	}
	
	public Texture2D LoadTexture2D(string fileName, bool setPreload = true)
	{
		return LoadImage(fileName, setPreload) as Texture2D;
	}

    public Sprite LoadSprite(string fileName, bool setPreload = true)
    {
        var texture = LoadTexture2D(fileName, setPreload);
        if (texture == null)
            return null;

        Rect rect = new Rect(0, 0, texture.width, texture.height);
        // Uses the whole texture with its pivot at the bottom-left corner; 0.01 pixels per unit
        // makes each pixel span 100 world units.
        return Sprite.Create(texture, rect, new Vector2(0, 0), 0.01f);
    }

	Object LoadImage(string fileName, bool setPreload = true)
	{
		if(fileName.Length <= 0)
			return null;
		
		// Any extension is replaced, so "icons/Star.jpg" is loaded as "Star.png".
		string strFileName = Path.GetFileNameWithoutExtension(fileName);
		strFileName += ".png";
		
		return Load(strFileName, setPreload);
	}
	
	public GameObject LoadPrefab(string fileName)
	{
		if(fileName.Length <= 0)
			return null;
		
		string strFileName = Path.GetFileNameWithoutExtension(fileName);
		strFileName += ".prefab";

        return Load(strFileName, true) as GameObject;
	}

    public TextAsset LoadBank(string fileName)
    {
        if (fileName.Length <= 0)
            return null;

        string strFileName = Path.GetFileNameWithoutExtension(fileName);
        strFileName += ".bytes";

        return Load(strFileName, true) as TextAsset;
    }

    public TextAsset LoadSoundString(string fileName)
    {
        if (fileName.Length <= 0)
            return null;

        string strFileName = Path.GetFileNameWithoutExtension(fileName);
        // Only the last extension is removed, so "Master.bank" becomes "Master.strings.bytes".
        strFileName += ".strings.bytes";

        return Load(strFileName, true) as TextAsset;
    }
	#endregion Load/Preload
	
	#region Instantiate
	public GameObject LoadGlobalInstantiate(string fileName)
	{
		return LoadGlobalInstantiate(LoadPrefab(fileName));
	}
	
	public GameObject LoadGlobalInstantiate(GameObject obj)
	{
		if(obj == null)
			return null;
		
		GameObject instObj = Object.Instantiate(obj);
		// Copying the source name drops the "(Clone)" suffix that Unity adds.
		instObj.name = obj.name;

		_globalInstanceList.Add(instObj);
        return instObj;
	}
	
    public T LoadInstantiate<T>(string fileName) where T : Object
    {
        var type = typeof(T);
        // Only GameObject has a pool, so any other T logs an error and returns null.
        if (_resourcePool.ContainsKey(type) == false)
        {
            AcLogger.LogError("지원되지 않는 풀 형식 입니다.");
            return null;
        }

       return _resourcePool[type].Load(fileName) as T;
    }

    public void Restore<T>(T obj) where T : Object
    {
        var type = typeof(T);

        // Goes by the compile-time T, so an object must be passed typed as GameObject to reach its
        // pool; other types are ignored without a message.
        if (_resourcePool.ContainsKey(type))
        {
            _resourcePool[type].Restore(obj);
        }
    }

    public Dictionary<string, List<Object>> GetActiveObject<T>() where T : Object
    {
        var type = typeof(T);

        if (_resourcePool.ContainsKey(type))
        {
            // Returns the pool's own dictionary rather than a copy, so caller changes affect the
            // pool.
            return _resourcePool[type].GetActiveList();
        }

        return null;
    }

	#endregion Instantiate

	#region Atlas
	public UIAtlas LoadAtlas(string type)
	{
		return LoadAtlas(AcEnum.Convert<AcE_ATLAS_TYPE>(type));
	}

	public UIAtlas LoadAtlas(AcE_ATLAS_TYPE type)
	{
		if (type == AcE_ATLAS_TYPE.None)
			return null;

        if (_dicPreloadAtlasList.ContainsKey(type) == false)
        {
            // The prefab is named after the enum member. Its UIAtlas component is cached even when
            // null, and later calls return the cached value without loading again.
            GameObject go = LoadPrefab(type.ToString());

            if (go == null)
                return null;

            _dicPreloadAtlasList.Add(type, go.GetComponent<UIAtlas>());
        }

		return _dicPreloadAtlasList[type];
	}

    public INGUIAtlas LoadINGUIAtlas(AcE_ATLAS_TYPE type)
    {
        // The UIAtlas is returned through its INGUIAtlas interface.
        return LoadAtlas(type);
    }

    #endregion Atlas
}
#endregion AcResourceManager
