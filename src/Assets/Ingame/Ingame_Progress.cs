/*
 * Singleton that survives scene loads and, each frame, passes Time.deltaTime to every
 * UpdateObservers subscriber; Destroy removes its whole GameObject.
 */
using UnityEngine;

public class IngameProgress : SingletonMonoBehaviour<IngameProgress> {

    public delegate void UpdateHandler(float tick);

    public event UpdateHandler UpdateObservers;

    protected override void OnAwakeSingleton()
    {
        DontDestroyOnLoad(this);
    }

    void Update()
    {
        if (UpdateObservers != null)
        {
            UpdateObservers(Time.deltaTime);
        }
    }

    public void Destroy()
    {
        GameObject.Destroy(this.gameObject);
    }

}
