// Stand-in for UnityEngine.UI.Button (Unity engine UI): its onClick listeners run when it is clicked.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}
