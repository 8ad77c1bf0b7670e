/*
 * Keeps one shared list of in-game panels and applies open and close requests across it. Panels
 * add themselves here when they awake and leave when the registered instance is destroyed, so the
 * list holds each panel type's live instance. Callers pick panels by reference, by option flags
 * such as Closable or Static, or by current alpha. Each method walks the whole list and forwards
 * to the panel's own open, openPopup or close, which do the fading and state changes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using BlackSurvival.Model;

public class IngamePanelManager : AcSingleton<IngamePanelManager>
{
    public List<Ingame_Panel_Interface> panelList;

    public IngamePanelManager()
    {
        panelList = new List<Ingame_Panel_Interface>();
    }

    public void addPanel(Ingame_Panel_Interface ingamePanel)
    {
        panelList.Add(ingamePanel);
    }

    public void removePanel(Ingame_Panel_Interface ingamePanel)
    {
        panelList.Remove(ingamePanel);
    }

    public List<Ingame_Panel_Interface> getPanels()
    {
        return panelList;
    }

    /// <summary>
    /// Uses List.Find, so only the first match reaches the callback; nothing happens when no panel
    /// matches or the callback is null.
    /// </summary>
    public void findPanel(Predicate<Ingame_Panel_Interface> predicate, System.Action<Ingame_Panel_Interface> callback)
    {
        Ingame_Panel_Interface target = panelList.Find(predicate);

        if (target != null && callback != null)
        {
            callback(target);
        }
    }

    /// <summary>
    /// Goes through openPopup rather than open, so the panel's availability check and main collider
    /// handling apply; a panel not in the list is ignored.
    /// </summary>
    public void openPopupPanel(Ingame_Panel_Interface targetPanel)
    {
        findPanel(
            panel =>
            {
                return object.ReferenceEquals(panel, targetPanel);
            },
            target => {

                target.openPopup();
            }
        );
    }

    public void openPanel(Ingame_Panel_Interface targetPanel)
    {
        foreach (var panelInterface in panelList)
        {
            if (object.ReferenceEquals(panelInterface, targetPanel))
                panelInterface.open();
        }
    }

    public void openAllStaticPanel()
    {
        foreach (var panelInterface in panelList)
        {
            if (panelInterface.IsStaticPanel())
            {
                panelInterface.open();
            }
        }
    }


    /// <summary>
    /// True only when a single panel is closable, opened and flagged BlockBackEvent at the same
    /// time.
    /// </summary>
    public bool IsExistBlockPanel()
    {

        foreach (var panelInterface in panelList)
        {
            if (panelInterface.IsClosable() && panelInterface.IsOpened() && panelInterface.IsBlockBackEvent())
            {
                return true;
            }
        }

        return false;
    }

    public void closeOpenedPanel()
    {
        foreach (var panelInterface in panelList)
        {
            if (panelInterface.IsClosable() && panelInterface.IsOpened())
            {
                panelInterface.close();
            }
        }
    }
    public void closePanel(Ingame_Panel_Interface targetPanel)
    {
        foreach (var panelInterface in panelList)
        {
            if (object.ReferenceEquals(panelInterface, targetPanel))
            {
                panelInterface.close();
            }
        }
    }

    /// <summary>
    /// Picks panels by alpha above zero rather than by the opened flag, so a panel still fading in
    /// is closed too; close itself returns early for panels not marked opened.
    /// </summary>
    public void closeAll()
    {
        foreach (var panelInterface in panelList)
        {
            if (panelInterface.getAlpha() > 0)
            {
                panelInterface.close();
            }
        }
    }

    public void closeAllPopupPanel(Ingame_Panel_Interface excludedPanel)
    {
        foreach (var panelInterface in panelList)
        {
            if (!object.ReferenceEquals(excludedPanel, panelInterface) && 
                panelInterface.IsClosable() && 
                panelInterface.getAlpha() > 0
            )
            {
                panelInterface.close();
            }
        }
    }

    public void closeAllPopupPanel()
    {
        foreach (var panelInterface in panelList)
        {
            if (panelInterface.IsClosable() && 
                panelInterface.getAlpha() > 0
            )
            {
                panelInterface.close();
            }
        }
    }

    /// <summary>
    /// Calls the fade-out finish handler directly on every closable panel, opened or not, which
    /// skips OnClose and any fade and hides the GameObject at once.
    /// </summary>
    public void deactiveAllPopupPanel()
    {
        foreach (var panelInterface in panelList)
        {
            if (panelInterface.IsClosable())
            {
                panelInterface.onfinishedFadeOut();
            }
        }
    }
}
