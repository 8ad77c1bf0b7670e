using UnityEngine;

/// <summary>
/// 경험치 획득 코인 효과.
/// </summary>
public class ExpEffect : MonoBehaviour
{
    public void Play()
    {
        gameObject.SetActive(true);
    }

    public void Stop()
    {
        gameObject.SetActive(false);
    }
}
