// Stand-in for NGUI's UIButtonScale: the scales a button's target takes when hovered or pressed.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
	public float duration = 0.2f;
}
