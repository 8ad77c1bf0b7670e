/*
 * Serves assets out of already loaded AssetBundles by uppercased file name, both synchronously and
 * through a queue of asynchronous loads run one at a time. AddResource registers each name with
 * its bundle, and Load calls LoadAsset directly. Update starts the next queued entry through
 * NextAsyncLoad and waits for its AssetBundleRequest. It then stores the result in
 * AcResourceManager's None group and runs the entry's callbacks. GetAsyncInfo lets the manager
 * merge repeat requests into the entry in flight or into a queued one.
 */
using System.Collections.Generic;
using UnityEngine;

public class AcResourcesAssetBundles : MonoBehaviour, AcResource
{
    #region Variable
    /// <summary>
    /// Keys are used exactly as given, and every lookup passes an uppercased name, so only
    /// uppercase keys are found.
    /// </summary>
    Dictionary<string, AcAssetInfo> _dicResDatas = new Dictionary<string, AcAssetInfo>();

    Queue<AcAsyncLoadQueueInfo> _asyncLoadList = new Queue<AcAsyncLoadQueueInfo>();
    /// <summary>
    /// Non-null only while a bundle request is in flight; NextAsyncLoad starts a new request only
    /// when this is null.
    /// </summary>
    AssetBundleRequest _currentAsyncReq = null;

    AcAsyncLoadQueueInfo _currentAsyncInfo;

    #endregion Variable

    private void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    void Update()
    {
        NextAsyncLoad();

        if (_currentAsyncReq != null)
        {
            if (_currentAsyncReq.isDone == true)
            {
                string fileUpper = _currentAsyncInfo._fileName;

                var obj = _currentAsyncReq.asset;
                var completeCall = _currentAsyncInfo._completeCallList;
                var paramList = _currentAsyncInfo._paramList;

                // The asset is cached before the callbacks run, so a callback that calls Load gets
                // it from the cache; a null asset is not cached.
                AcSingleton<AcResourceManager>.Instance.SetPreload(fileUpper, AcE_PRELOAD_TYPE.None, obj);

                // Cleared before the callbacks, so loads that a callback queues are started by the
                // NextAsyncLoad call that follows.
                _currentAsyncInfo = null;
                _currentAsyncReq = null;

                if (completeCall.Count > 0)
                {
                    for (int i = 0; i < completeCall.Count; ++i)
                    {
                        completeCall[i](fileUpper, obj, paramList[i]);
                    }
                }

                NextAsyncLoad();
            }
        }
    }

    public void Init()
    {
        _dicResDatas.Clear();
    }

    public Object Load(string fileUpper)
    {
        // While the queue holds entries, a name that is queued or in flight returns null instead
        // of being loaded twice. With an empty queue the entry in flight is not checked.
        if (_asyncLoadList.Count > 0)
        {
            if (_currentAsyncInfo != null && _currentAsyncInfo._fileName == fileUpper)
            {
                return null;
            }

            foreach (var info in _asyncLoadList)
            {
                if (info._fileName == fileUpper)
                {
                    return null;
                }
            }
        }

        AcAssetInfo assetInfo = null;

        if (_dicResDatas.TryGetValue(fileUpper, out assetInfo) == false)
        {
            AcLogger.LogError(" Not Found File!!! : " + fileUpper);
            return null;
        }

        // LoadAsset receives the name stored in the asset info, which may differ in case from the
        // key.
        return assetInfo.asset.LoadAsset(assetInfo.strFileName);
    }

    AssetBundleRequest LoadAsync(string fileUpper)
    {
        AcAssetInfo assetInfo = null;

        if (_dicResDatas.TryGetValue(fileUpper, out assetInfo) == false)
        {
            AcLogger.LogError(" Not Found File!!! : " + fileUpper);
            return null;
        }

        return assetInfo.asset.LoadAssetAsync(assetInfo.strFileName);
    }

    public void AddResource(string key, AcAssetInfo asset)
    {
        if (_dicResDatas.ContainsKey(key))
        {
            AcLogger.LogError(" Error !!!!!! (Overlap asset " + asset.strFileName + ")(bundle:" + asset.strBundleName +")");
            return;
        }

        _dicResDatas.Add(key, asset);
    }

    public void StartPreload(Dictionary<string, AcE_PRELOAD_TYPE> preloadList, PreloadCallback preloadCall)
    {
        foreach(var preload in preloadList)
        {
            // Each pending name gets its own queue entry because is_add is false, and the preload
            // group travels as the callback parameter. Since Update has already cached the result
            // under None, a preloaded asset ends up in both None and its target group.
            AcSingleton<AcResourceManager>.Instance.AddAsyncLoadData(preload.Key, (name, obj, param)=> {
                if(obj != null)
                {
                    preloadCall(name, (AcE_PRELOAD_TYPE)param, obj);
                }
            }, preload.Value, false);
        }
    }

    public void AddAsyncLoadData(AcAsyncLoadQueueInfo async_info)
    {
        _asyncLoadList.Enqueue(async_info);
    }

    public void ClearAsyncList()
    {
        // Queued entries are dropped without their callbacks running, while a load already in
        // flight continues.
        _asyncLoadList.Clear();
    }

    public AcAsyncLoadQueueInfo GetAsyncInfo(string file_name)
    {
        // The match ignores case; the entry in flight is checked first, then the queue in order.
        if (_currentAsyncInfo != null && string.Compare(_currentAsyncInfo._fileName, file_name,
            System.StringComparison.OrdinalIgnoreCase) == 0)
            return _currentAsyncInfo;

        var asyncList = _asyncLoadList.ToArray();
        for(int i = 0, max = asyncList.Length; i < max; ++i)
        {
            var asyncInfo = asyncList[i];
            if (string.Compare(asyncInfo._fileName, file_name, System.StringComparison.OrdinalIgnoreCase) == 0)
                return asyncInfo;
        }

        return null;
    }

    void NextAsyncLoad()
    {
        if (_asyncLoadList.Count > 0 && _currentAsyncReq == null)
        {
            _currentAsyncInfo = _asyncLoadList.Dequeue();
            if (_currentAsyncInfo != null)
            {
                // A name that is already cached is served synchronously through the manager's
                // Load, and its callbacks run within this call.
                if (AcSingleton<AcResourceManager>.Instance.IsPreload(_currentAsyncInfo._fileName) == false)
                    _currentAsyncReq = LoadAsync(_currentAsyncInfo._fileName);
                else
                {
                    if(_currentAsyncInfo._completeCallList.Count > 0)
                    {
                        var obj = AcSingleton<AcResourceManager>.Instance.Load(_currentAsyncInfo._fileName);

                        for(int i = 0; i < _currentAsyncInfo._completeCallList.Count; ++i)
                        {
                            _currentAsyncInfo._completeCallList[i](_currentAsyncInfo._fileName, obj,
                                _currentAsyncInfo._paramList[i]);
                        }
                    }
                    _currentAsyncInfo = null;
                }
            }

            // Reached when no request was started. For a name unknown to the bundles, LoadAsync
            // returned null and each callback gets a null object; in the cached case the entry was
            // already cleared, so nothing runs.
            if (_currentAsyncReq == null)
            {
                if (_currentAsyncInfo != null)
                {
                    for (int i = 0; i < _currentAsyncInfo._completeCallList.Count; ++i)
                    {
                        _currentAsyncInfo._completeCallList[i](_currentAsyncInfo._fileName, null,
                            _currentAsyncInfo._paramList[i]);
                    }
                }

                _currentAsyncInfo = null;
            }
        }
    }

    public bool IsExistResource(string fileName)
    {
        // The name is uppercased here, unlike in AddResource.
        return _dicResDatas.ContainsKey(fileName.ToUpper());
    }
}
