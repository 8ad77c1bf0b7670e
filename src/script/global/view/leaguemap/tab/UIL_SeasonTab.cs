/*
 * Tab marker that shows either its deco sprite or its red dot, never both, with the red dot hidden
 * at start.
 */
using UnityEngine;

public class AcUIL_Tab : MonoBehaviour
{
	private GameObject _selectedDecoObj = null;
	private GameObject _redDotObj = null;

	void Awake()
	{
		_selectedDecoObj = AcGameObject.FindChild(gameObject, "Sprite_Deco");
		_redDotObj = AcGameObject.FindChild(gameObject, "Sprite_RedDot");
		ShowRedDot(false);
	}
	
	public void ShowRedDot(bool isShow)
	{
		_selectedDecoObj.SetActive(!isShow);
		_redDotObj.SetActive(isShow);
	}
}
