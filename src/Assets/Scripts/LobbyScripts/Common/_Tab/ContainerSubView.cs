/*
 * Base class for a view tied to a tab button. Init hooks the tab's select and deselect events to
 * Show and Close. The active flag keeps OnShow and OnClose from running twice in a row.
 */
using UnityEngine;

public class ContainerSubView : MonoBehaviour
{
	public ArchTabButton tab;
	private bool active;
	public BlackSurvival.Model.AcE_ROULETTE_TYPE containerRouletteType { get; set; }

	public void Init()
	{
		if (tab == null)
		{
			AcLogger.LogError("{0}'s tab is null", gameObject.name);
			return;
		}

		tab.onSelect.Add(new EventDelegate(Show));
		tab.onDeselect.Add(new EventDelegate(Close));
		OnInit();
	}

	public void Show()
	{
		if (tab != null && !active)
		{
			active = true;
			tab.PushButton();
			OnShow();
		}
	}

	public void Close()
	{
		if (active)
		{
			active = false;
			OnClose();
		}
	}

	protected virtual void OnInit() { }
	protected virtual void OnShow() { }
	protected virtual void OnClose() { }
}
