using UnityEngine;

/// <summary>
/// 노치 화면용 앵커. AnchorType 이름으로 구분되며, 위젯의 앵커를 기기에 맞게 바꾼다.
/// </summary>
public class LobbyCustomAnchor : MonoBehaviour
{
    public string AnchorType;

    /// <summary>
    /// 좌우 앵커(상대 위치, 절대 거리)를 바꾼다.
    /// </summary>
    public void SetAnchor(float leftRelative, float rightRelative, int leftAbsolute, int rightAbsolute)
    {
        UIRect rect = GetComponent<UIRect>();
        rect.leftAnchor.relative = leftRelative;
        rect.rightAnchor.relative = rightRelative;
        rect.leftAnchor.absolute = leftAbsolute;
        rect.rightAnchor.absolute = rightAbsolute;
    }

    /// <summary>
    /// 좌우와 위아래 앵커를 함께 바꾼다.
    /// </summary>
    public void SetAnchor(float leftRelative, float rightRelative, float bottomRelative, float topRelative, int leftAbsolute, int rightAbsolute, int bottomAbsolute, int topAbsolute)
    {
        SetAnchor(leftRelative, rightRelative, leftAbsolute, rightAbsolute);
        UIRect rect = GetComponent<UIRect>();
        rect.bottomAnchor.relative = bottomRelative;
        rect.topAnchor.relative = topRelative;
        rect.bottomAnchor.absolute = bottomAbsolute;
        rect.topAnchor.absolute = topAbsolute;
    }
}
