// Stand-in for UnityEngine.UI.InputField (Unity engine UI): its text, and the listeners for edits.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class InputField : MonoBehaviour
	{
		public string text = "";
		public UnityEvent<string> onValueChanged = new UnityEvent<string>();
		public UnityEvent<string> onEndEdit = new UnityEvent<string>();
	}
}
