// Stand-in for NGUI's UIAnchor: keeps the side of the screen (or container) its object sticks to and the offsets.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, TopRight, Right, BottomRight, Center }

	public Camera uiCamera;
	public Side side = Side.Center;
	public Vector2 pixelOffset = Vector2.zero;
}
