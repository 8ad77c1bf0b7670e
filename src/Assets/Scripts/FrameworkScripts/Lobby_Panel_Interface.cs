/*
 * Keeps a registry of lobby panels and opens or closes them one at a time or in bulk. Bulk actions
 * sort panels by whether each reports itself static, closable and opened. Panels join through
 * addPanel, which skips duplicates, so each reference is listed once. returnLobby shows the reset
 * order: close every panel first, then reopen only the static ones.
 */
using System.Collections.Generic;


/// <summary>
/// 로비 패널 관리자.
/// 패널 전체/특정 패널의 on/off 관리
/// </summary>
public class LobbyPanelManager : AcSingleton<LobbyPanelManager>
{
    /// <summary>
    /// This list is public and is also returned by getPanels, so outside code can change it
    /// directly without the duplicate check.
    /// </summary>
    public List<Lobby_Panel_Interface> panelList;

    public LobbyPanelManager()
    {
        panelList = new List<Lobby_Panel_Interface>();
    }

    public void addPanel(Lobby_Panel_Interface panel)
    {
        // A panel that is already present is only logged and not added again.
        if (panelList.Contains(panel))
        {
            AcLogger.DebugHighlight("[Lobby_Panel] already exist panel = {0}", panel.Name());
            return;
        }
        panelList.Add(panel);
    }


    public void removePanel(Lobby_Panel_Interface panel)
    {
        panelList.Remove(panel);
    }


    public List<Lobby_Panel_Interface> getPanels()
    {
        return panelList;
    }

	/// <summary>
	/// Passes the first matching panel to callback. Nothing happens when no panel matches or when
	/// callback is null.
	/// </summary>
	public void findPanel(System.Predicate<Lobby_Panel_Interface> predicate, System.Action<Lobby_Panel_Interface> callback)
	{
		Lobby_Panel_Interface lobbyPanel = panelList.Find(predicate);
		if(lobbyPanel != null && callback != null)
		{
			callback(lobbyPanel);
		}
	}

    public void returnLobby()
    {
        closeAll();
        openAllStaticPanel();
    }

    /// <summary>
    /// Compares each entry with targetPanel by reference, so a panel that isn't registered is never
    /// opened.
    /// </summary>
    public void openPanel(Lobby_Panel_Interface targetPanel)
    {
        foreach (Lobby_Panel_Interface panel in panelList)
        {
            if (panel == targetPanel)
                panel.open();
        }
    }


    public void closePanel(Lobby_Panel_Interface targetPanel)
    {   
        foreach (Lobby_Panel_Interface panel in panelList)
        {
            if (panel == targetPanel)
                panel.close();
        }
    }


    public void closeAll()
    {       
        foreach (Lobby_Panel_Interface panel in panelList)
        {
            panel.close();
        }
    }

    public void closeAll(Lobby_Panel_Interface excludePanel)
    {
        foreach (Lobby_Panel_Interface panel in panelList)
        {
            if (panel == excludePanel)
                continue;
            panel.close();
        }
    }

    /// <summary>
    /// A popup here is a panel that is not static, is closable and is open, counting fades. Null
    /// entries are skipped.
    /// </summary>
    public void closeAllPopupPanel()
    {
        for (int i = 0; i < panelList.Count; i++)
        {
            if (panelList[i] != null && panelList[i].IsStaticPanel() == false && panelList[i].IsClosable() == true && panelList[i].IsOpened(true) == true)
            {
                panelList[i].close();
            }
        }
    }

    /// <summary>
    /// Returns true as soon as one popup-style panel is open. includeFading is passed on to each
    /// panel's IsOpened.
    /// </summary>
    public bool IsOpenedPopupPanel(bool includeFading)
    {
        foreach (Lobby_Panel_Interface panel in panelList)
        {
            if (panel.IsStaticPanel() == false && panel.IsClosable() == true && panel.IsOpened(includeFading) == true)
                return true;
        }
        return false;
    }


    public void openAllStaticPanel()
    {
        foreach (Lobby_Panel_Interface panel in panelList)
        {
            if (panel.IsStaticPanel() == true)
                panel.open();
        }
    }

    public void closeAllStaticPanel()
    {
        foreach (Lobby_Panel_Interface panel in panelList)
        {
            if (panel.IsStaticPanel() == true)
                panel.close();
        }
    }
}
