/*
 * Wraps NavigatorTreeEntries in a fold-out panel: it passes Init and the update calls through, and
 * OnClickFoldButton toggles between Closed and Opened. Open does nothing while
 * Ingame_TreeNavigator reports no target.
 */
using UnityEngine;

public class NavigatorTreeListPanel : MonoBehaviour 
{
	public NavigatorTreeEntries materialList;
	public GameObject listObject;
	public Transform arrow;
	
	/// <summary>
	/// Read by OnClickFoldButton to pick Open or Close.
	/// </summary>
	private Status status = Status.Closed;

	private enum Status 
	{
		Closed,
		Opened,       
	}
	
	public void Init() {
		materialList.Init ();
	}
	
	/// <summary>
    /// 서버로부터 받은 계산기 데이터로 테이블 정보를 업데이트 하는 함수
    /// </summary>
	public void UpdateMaterials(NavigatorTreeRecipe recipe) {
		materialList.UpdateMaterials (recipe);
	}
	
	/// <summary>
    /// 맵을 이동했을 때, 테이블의 정보를 업데이트 하였는지 확인한다
    /// </summary>
	public void UpdateCurrentMap() {
		materialList.UpdateCurrentMap ();
	}
	
	public void Open() {
        // Returns before changing status, so the button keeps trying to open until a target
        // exists.
        if (!MonoBehaviourInstance<Ingame_TreeNavigator>.inst.IsExistTarget()) {
            return;
        }
		status = Status.Opened;
		materialList.gameObject.SetActive(true);
		materialList.Open();
		listObject.SetActive (true);
		// A negative Y scale flips the arrow to show the open state; Close restores it.
		arrow.localScale = new Vector3(1, -1, 1);
	}
	
	public void Close() {
        status = Status.Closed;
		listObject.SetActive (false);
		materialList.Close ();
		materialList.gameObject.SetActive(false);
		arrow.localScale = Vector3.one;
	}

    public void OnClickFoldButton() {
        switch (status) {
        case Status.Closed:
            Open();
            break;

        case Status.Opened:
            Close();
            break;
        default: break;
        }
    }   
}
