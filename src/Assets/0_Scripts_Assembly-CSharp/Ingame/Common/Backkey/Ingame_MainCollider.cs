/*
 * Keeps a blocking collider in step with in-game panels and the scene's back-key status. It starts
 * hidden from _Awake. Clicking it closes the open panel and hides it again, unless a block panel
 * is present.
 */
using UnityEngine;

public class Ingame_MainCollider : MonoBehaviourInstance<Ingame_MainCollider>
{
    protected override void _Awake()
    {
        SetActiveMainCollider(false);
    }

    /// <summary>
    /// Showing the collider sets the back-key status to CLOSE and hiding it sets NONE, so the
    /// status follows the collider's visibility.
    /// </summary>
    public void SetActiveMainCollider(bool _Active)
    {
        gameObject.SetActive(_Active);

        // 백키를 닫아준다.
        if (_Active == true)
            AcSingleton<AcPlayerInfo>.Instance.BackKeyStatusInScence = BackKeyStatus.CLOSE;
        else
            AcSingleton<AcPlayerInfo>.Instance.BackKeyStatusInScence = BackKeyStatus.NONE;
    }

    public void Close()
    {
        OnClickCloseCollider();
    }

    public void OnClickAutoCloseCollider()
    {
        OnClickCloseCollider();
    }

    public void OnClickCloseCollider()
    {
        if (gameObject.activeSelf == false) { AcLogger.Debug("[Ingame_MainCollider] this gameobject is deactive"); return; }
        
        // When a block panel exists, the click is ignored and both the panel and the collider stay
        // up.
        if (AcSingleton<IngamePanelManager>.Instance.IsExistBlockPanel() == true) 
        {
            AcLogger.Debug("[Ingame_MainCollider] IsExistBlockPanel =  true"); 
            return;
        }

        AcSingleton<IngamePanelManager>.Instance.closeOpenedPanel();
        SetActiveMainCollider(false);
    }

    public void CloseAllPopupPanel()
    {
        AcSingleton<IngamePanelManager>.Instance.closeAllPopupPanel();
        // Unlike SetActiveMainCollider, this leaves the back-key status unchanged.
        gameObject.SetActive(false);
    }

    public void CloseAllPanel()
    {
        AcSingleton<IngamePanelManager>.Instance.closeAll();
        gameObject.SetActive(false);
    }

}
