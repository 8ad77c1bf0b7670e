/*
 * Tab button that expands or collapses a sibling table and background with scale tweens and swaps
 * the open and close detail icons to match. Init runs before the base Awake, forcing both to full
 * scale and then calling DeselectEvent so the tab starts collapsed.
 */
using BlackSurvival.Model;
using System;
using Console = ArchExtension.Console;
using UnityEngine;

public class ArchRewardTabButton : ArchTabButton
{
	protected override void Awake()
	{
		this.Init();
		base.Awake();
	}

	private void Init()
	{
		this.boosterTable = AcGameObject.FindComponent<TweenScale>(base.transform.parent, "boosterTable");
		this.backGround = AcGameObject.FindComponent<TweenScale>(base.transform.parent, "bg");
		this.detailOpenIcon = AcGameObject.FindComponent<UISprite>(base.transform, "detail_open_icon");
		this.detailCloseIcon = AcGameObject.FindComponent<UISprite>(base.transform, "detail_close_icon");
		this.detailOpenIcon.gameObject.SetActive(false);
		this.detailCloseIcon.gameObject.SetActive(false);
		this.boosterTable.transform.localScale = new Vector3(1f, 1f, 1f);
		this.backGround.transform.localScale = new Vector3(1f, 1f, 1f);
		this.DeselectEvent();
	}

	protected override void SelectEvent()
	{
		// Expands only from a shrunken scale below 1, so repeated selects do not replay the tween;
		// the open icon hides and the close icon shows.
		if (this.boosterTable.transform.localScale.y < 1f)
		{
			this.boosterTable.PlayForward();
			this.backGround.PlayForward();
			this.SetIconActive(false);
		}
	}

	protected override void DeselectEvent()
	{
		// Collapses only while the y scale is above 0.02, treating anything smaller as already
		// collapsed.
		if ((double)this.boosterTable.transform.localScale.y > 0.02)
		{
			this.boosterTable.PlayReverse();
			this.backGround.PlayReverse();
			this.SetIconActive(true);
		}
	}

	private void SetIconActive(bool active)
	{
		this.detailOpenIcon.gameObject.SetActive(active);
		this.detailCloseIcon.gameObject.SetActive(!active);
	}

	private TweenScale boosterTable;

	private TweenScale backGround;

	private UISprite detailOpenIcon;

	private UISprite detailCloseIcon;
}
