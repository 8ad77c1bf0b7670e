using UnityEngine;

namespace AglaiaPass.Story
{
    /// <summary>
    /// 나니노벨 엔진 UI 중 게임 전용 대화창. 아래 UIContent에 NaniCustomUIController가 있다.
    /// </summary>
    public class NaniCustomDialogue : MonoBehaviour
    {
    }
}
