using UnityEngine;

/// <summary>
/// PC 키 입력
/// </summary>
public static class WinInput
{
	public static bool GetKey(KeyCode keyCode)
	{
		return Input.GetKey(keyCode);
	}
}
