using UnityEngine;

/// <summary>
/// 나니노벨 대화창의 사용자 UI 내용.
/// </summary>
public class NaniCustomUIController : MonoBehaviour
{
}
