// Stand-in for NGUI's UIButtonColor: the colours a button's target takes when hovered, pressed or disabled.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
}
