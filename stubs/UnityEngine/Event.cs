// Stand-in for UnityEngine.Event (Unity engine): the GUI event being handled (none happen here).
namespace UnityEngine
{
	public class Event
	{
		public static Event current { get { return null; } }

		public bool isKey { get; set; }
		public KeyCode keyCode { get; set; }
	}
}
