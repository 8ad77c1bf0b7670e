using UnityEngine;

/// <summary>
/// Scroll View의 기본 위치 정하기
/// </summary>
public class AcUIScrollViewAnchor : MonoBehaviour
{
    enum AcE_PIVOT
    {
        Left,
        Top,
    }

    private AcE_PIVOT _pivot = AcE_PIVOT.Top;


    #region Unity function
    private void Awake()
    {
    }
    #endregion
}
