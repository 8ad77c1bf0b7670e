using UnityEngine.UI;

namespace AglaiaPass.Story
{
    /// <summary>
    /// 나니노벨 UI 위에서 쓰는 버튼.
    /// </summary>
    public class NaniCustomUIButton : Button
    {
    }
}
