// Stand-in for UnityEngine.Event (Unity engine): the GUI event being handled. Only the keyboard's key events happen
// here: a key that went down or up in a frame is handed to each OnGUI after LateUpdate, as Event.current.
namespace UnityEngine
{
	public class Event
	{
		public static Event current { get; internal set; }

		public bool isKey { get; set; }
		public KeyCode keyCode { get; set; }
	}
}
