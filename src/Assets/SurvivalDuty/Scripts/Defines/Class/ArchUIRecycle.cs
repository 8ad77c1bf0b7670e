using UnityEngine;

/// <summary>
/// 풀에서 꺼내 쓰고 돌려주는 UI 조각. 패널이 닫히면 돌아간다.
/// </summary>
public class ArchUIRecycle : MonoBehaviour
{
    public void SetLocalPos(Vector3 localPosition)
    {
        transform.localPosition = localPosition;
    }

    public void Return()
    {
        ArchUIRecyclePool.instance.Return(this);
    }
}
