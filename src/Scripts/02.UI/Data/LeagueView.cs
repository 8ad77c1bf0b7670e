/*
 * A league popup that switches between record panels chosen by a button's optionText. OnClickTab
 * hides both panels, then activates and initializes the one matching "RecentRecord" or
 * "TotalRecord"; any other text leaves both hidden. ForceClickTab runs the same switch, and for
 * "TotalRecord" also pushes its tab button so the tab state matches the panel shown.
 */
using System;
using System.Collections.Generic;
using BlackSurvival.Model;

public class LeagueView : BigPopUpView
{
	public ArchBigPopupTabButton tabRecentRecord;
	public ArchBigPopupTabButton tabTotalRecord;
	public ArchBigPopupTabButton tabTop100;

	public LeagueViewRecentRecord recentRecord;
	public LeagueViewTotalRecord totalRecord;

	private List<ArchTabButton> tabButtonList = new List<ArchTabButton>();

	void Awake()
	{

	}

	public override void RequestData(Action<Boolean> callback) { }

	public void OnClickTab(ButtonProperty property)
	{
		recentRecord.gameObject.SetActive(false);
		totalRecord.gameObject.SetActive(false);

		// Init runs on every tab click, so each panel reloads its data each time it is shown.
		switch (property.optionText)
		{
			case "RecentRecord":
				{
					recentRecord.gameObject.SetActive(true);
					recentRecord.Init();
					break;
				}
			case "TotalRecord":
				{
					totalRecord.gameObject.SetActive(true);
					totalRecord.Init();
					break;
				}
			default: break;
		}
	}

	public void ForceClickTab(ButtonProperty property)
	{
		OnClickTab(property);
		switch (property.optionText)
		{
			case "RecentRecord": break;
			case "TotalRecord": tabTotalRecord.PushButton(); break;
			default: break;
		}
	}
}
