using UnityEngine;

// Live2D 스킨 프리팹에 붙어 스킨의 위치와 크기(음수면 좌우 반전)를 정한다.
public class Live2DPositionForTest : MonoBehaviour
{
	public float x;
	public float y;
	public float scale = 1f;
}
