using UnityEngine;

public class AcUI_Dot : MonoBehaviour 
{
	private GameObject _selectedObj;

	/// <summary>
	/// 오브젝트 검색 해서 넣어주는 것.
	/// </summary>
	private void Awake()
	{	
		_selectedObj = AcGameObject.FindChild(gameObject, "Sprite_Selected"); 
	}

	/// <summary>
	/// 선택 되었을 경우 표시.
	/// </summary>
	/// <param name="isSelect">true:선택됨 false:선택안됨</param>
	public void Select(bool isSelect)
	{
		if(_selectedObj != null)
		{
			_selectedObj.SetActive(isSelect);
		}
	}
}
