/*
 * A pool of recyclable UI pieces, kept as one stack of idle pieces per concrete type. GetUI pops a
 * live piece or builds one from the prefab named after the type, then attaches it to the parent
 * and shows it. Return hides a piece, parents it under the pool and pushes it onto its type's
 * stack.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 재활용 UI 풀: 종류별로 쉬고 있는 조각을 두었다가 꺼내 준다. 없으면 같은 이름의 프리팹으로 만든다.
/// </summary>
public class ArchUIRecyclePool : MonoBehaviour
{
    private static ArchUIRecyclePool _instance;

    public static ArchUIRecyclePool instance
    {
        get
        {
            // Created on first use on its own GameObject, which survives scene loads.
            if (_instance == null)
            {
                GameObject go = new GameObject("ArchUIRecyclePool");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<ArchUIRecyclePool>();
            }
            return _instance;
        }
    }

    private Dictionary<System.Type, Stack<ArchUIRecycle>> _pool = new Dictionary<System.Type, Stack<ArchUIRecycle>>();

    public T GetUI<T>(Transform parent) where T : ArchUIRecycle
    {
        T ui = null;
        Stack<ArchUIRecycle> stack;
        // Keeps popping while the popped piece compares as null, so destroyed pieces are skipped.
        while (ui == null && _pool.TryGetValue(typeof(T), out stack) && stack.Count > 0)
            ui = stack.Pop() as T;

        if (ui == null)
        {
            // The prefab is loaded by the type's name, and the component is added if the prefab
            // lacks it.
            GameObject go = Instantiate(AcSingleton<AcResourceManager>.Instance.LoadPrefab(typeof(T).Name));
            go.name = typeof(T).Name;
            ui = go.GetComponent<T>();
            if (ui == null)
                ui = go.AddComponent<T>();
        }

        // With false the local position, rotation and scale are kept instead of the world values.
        ui.transform.SetParent(parent, false);
        ui.gameObject.SetActive(true);
        return ui;
    }

    public void Return(ArchUIRecycle ui)
    {
        Stack<ArchUIRecycle> stack;
        // Stacks are keyed by runtime type, which matches the typeof(T) lookup in GetUI for the
        // same class.
        if (!_pool.TryGetValue(ui.GetType(), out stack))
        {
            stack = new Stack<ArchUIRecycle>();
            _pool.Add(ui.GetType(), stack);
        }
        // A piece returned twice is pushed only once.
        if (stack.Contains(ui))
            return;

        ui.gameObject.SetActive(false);
        ui.transform.SetParent(transform, false);
        stack.Push(ui);
    }
}
