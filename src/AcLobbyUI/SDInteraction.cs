using UnityEngine;

// 가구 위에서 SD 캐릭터가 상호작용하는 자리.
public class SDInteraction : MonoBehaviour
{
    public void SetPosition(float x, float y)
    {
        transform.localPosition = new Vector3(x, y, 0f);
    }
}
