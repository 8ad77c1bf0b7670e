// Stand-in for NGUI's UIButtonMessage: on click, sends the message `functionName` to the target (or its own object).
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		(target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
