/*
 * Resource loading contract: setup, synchronous load by name, registering assets, starting
 * preloads with a callback, queueing and looking up async loads, and existence checks.
 */
using System.Collections.Generic;
using UnityEngine;

public interface AcResource
{
    void Init();
    Object Load(string fileUpper);
    void AddResource(string key, AcAssetInfo asset);
    void StartPreload(Dictionary<string, AcE_PRELOAD_TYPE> preloadList, PreloadCallback preloadCall);
    void AddAsyncLoadData(AcAsyncLoadQueueInfo async_info);
    void ClearAsyncList();
    AcAsyncLoadQueueInfo GetAsyncInfo(string file_name);
    bool IsExistResource(string fileName);
}
