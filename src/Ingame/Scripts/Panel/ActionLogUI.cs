using UnityEngine;

/// <summary>
/// 게임 화면의 행동 기록 표시 영역.
/// </summary>
public class ActionLogUI : MonoBehaviour
{
}
