// Stand-in for NGUI's UICamera: the UI event source. Nothing is ray-cast here: the hovered object is whatever was set,
// and FakeInput presses, releases and clicks it by sending NGUI's messages (OnPress, OnClick).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static readonly List<UICamera> list = new List<UICamera>();
	static GameObject mPressed;

	public static GameObject selectedObject;
	public static GameObject hoveredObject;
	public static UICamera current;
	public static int currentTouchID = -1;
	public static Vector2 lastEventPosition;
	public static Vector3 lastWorldPosition;

	public bool useMouse = true;
	public bool useTouch = true;

	public static UICamera first { get { return list.Count > 0 ? list[0] : null; } }

	public static bool interactingWithUI { get { return mPressed != null; } }

	public static bool IsPressed(GameObject go) { return go != null && mPressed == go; }

	void OnEnable() { list.Add(this); }

	void OnDisable() { list.Remove(this); }

	public void FakeInput(Vector2 pos, bool pressed, bool unpressed, bool hover, bool drag)
	{
		lastEventPosition = pos;
		current = this;
		if (pressed && hoveredObject != null)
		{
			mPressed = selectedObject = hoveredObject;
			mPressed.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		}
		if (unpressed && mPressed != null)
		{
			GameObject go = mPressed;
			mPressed = null;
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			if (go == hoveredObject) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
		current = null;
	}
}
