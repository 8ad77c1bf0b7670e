// Stand-in for NGUI's UICamera: the UI event source. FakeInput hovers the object whose 2D collider lies under the
// screen point (of several, the one deepest in the hierarchy, as a child widget is drawn over its parent), then
// presses, releases and clicks it by sending NGUI's messages (OnPress, OnClick).
using System.Collections.Generic;
using System.Linq;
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
		if (hover)
		{
			Vector2 world = GetComponent<Camera>().ScreenToWorldPoint(pos);
			hoveredObject = Physics2D.OverlapPointAll(world).Select(c => c.gameObject).OrderByDescending(g => Depth(g.transform)).FirstOrDefault();
		}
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

	static int Depth(Transform t)
	{
		int depth = 0;
		for (; t != null; t = t.parent) depth++;
		return depth;
	}
}
