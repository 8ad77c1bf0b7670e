// Stand-in for NGUI's UIButtonScale: the scales a button's target takes when hovered or pressed.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
	public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
}
