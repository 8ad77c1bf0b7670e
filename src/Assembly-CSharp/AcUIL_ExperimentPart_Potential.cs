/*
 * Fills two grids of potential-skill rows, one for every play mode except TEAM and one for TEAM,
 * and shows the details of a chosen row. _ChangePart asks the server for the potential list, and
 * only after the reply do UpdateClaasicPotentials and UpdateTeamPotentials run. Each of them walks
 * every POTENTIAL_SKILL product sorted by productId, keeps those the player owns whose mode fits
 * its grid, and writes them into a pool of row widgets. A pool only grows, and its widgets are
 * reused on later refreshes. ShowPotentialInfo clears the selection in both pools before it fills
 * the detail labels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BlackSurvival.Model;

public class AcUIL_ExperimentPart_Potential : AcUIPart
{
	private UIGrid _classicGrid;
	private UIGrid _teamGrid;

	private List<AcUIL_Experiment_PotentialItem> _classicPotentialItemList = new List<AcUIL_Experiment_PotentialItem>();

	private List<AcUIL_Experiment_PotentialItem> _teamPotentialItemList = new List<AcUIL_Experiment_PotentialItem>();

	private UILabel _selectedPotentialTypeLabel;
	private UISprite _selectedPotentialIconSprite;
	private UILabel _selcetedPotentialNameLabel;
	private UILabel _selcetedPotentialAmountLabel;
	private UILabel _selcetedPotentialDescLabel;

	private void Awake()
	{
		AcGameObject.FindComponent<UILabel>(transform, "Classic/Title/Label_Title").text = LocalizationDB.Dynamic("STORE_POTENTIAL_01");
		_classicGrid = AcGameObject.FindComponent<UIGrid>(transform, "Classic/Grid");

		AcGameObject.FindComponent<UILabel>(transform, "Team/Title/Label_Title").text = LocalizationDB.Dynamic("STORE_POTENTIAL_02");
		_teamGrid = AcGameObject.FindComponent<UIGrid>(transform, "Team/Grid");

		AcGameObject.FindComponent<UILabel>(gameObject, "Label_Type", ref _selectedPotentialTypeLabel);
		AcGameObject.FindComponent<UISprite>(gameObject, "Sprite_Icon", ref _selectedPotentialIconSprite);
		AcGameObject.FindComponent<UILabel>(gameObject, "Label_Name", ref _selcetedPotentialNameLabel);
		AcGameObject.FindComponent<UILabel>(gameObject, "Label_Amount", ref _selcetedPotentialAmountLabel);
		AcGameObject.FindComponent<UILabel>(gameObject, "Label_Desc", ref _selcetedPotentialDescLabel);
	}

	public override void _ChangePart()
	{
		// The grids are filled only after the request completes, and the reply itself is not read:
		// both update methods match against p_potentialList instead.
		UserApi.RequestPotentialList(res =>
		{
			UpdateClaasicPotentials();
			UpdateTeamPotentials();
		});
	}

	public override void _ClosePart()
	{
		
	}

	public override bool _OnBack()
	{
		return false;
	}

	private void UpdateClaasicPotentials()
	{
		var ownProducts = GameDB.product.FindAllByType(GoodsType.POTENTIAL_SKILL);
		// Sorting by productId gives a fixed row order, so the same product lands in the same
		// widget across refreshes while the set of matches stays the same.
		ownProducts.Sort((x, y) => x.productId.CompareTo(y.productId));
		int listCount = 0;
		for (int idx = 0; idx < ownProducts.Count; idx++)
		{
			PotentialSkillData skillData = GameDB.product.FindPotentialSkillData(ownProducts[idx].goods.subType);
			// A product counts as owned when the player's list has an entry whose skillId equals
			// the skill data's characterSpecialty; otherwise Find returns null and the product is
			// skipped.
			UserPotentialSkill userSkill = AcSingleton<AcPlayerInfo>.Instance.p_potentialList.Find(x => x.skillId == skillData.characterSpecialty);
			// Any mode other than TEAM goes here, and the team method takes exactly TEAM, so each
			// owned product appears in exactly one of the two grids.
			if (userSkill != null && skillData.playMode != PlayMode.TEAM)
			{
				// listCount counts the rows filled so far, and a widget is created only when it
				// reaches the pool size; with 3 pooled widgets, the fourth match creates one and
				// the pool becomes 4.
				if (listCount >= _classicPotentialItemList.Count)
				{
					AcUIL_Experiment_PotentialItem newPotentialItem = AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_Experiment_PotentialItem>(_classicGrid.transform, "UIL_Experiment_PotentialItem");
					newPotentialItem.Init();
					_classicPotentialItemList.Add(newPotentialItem);
				}

				_classicPotentialItemList[listCount].SetData(new AcUIL_Experiment_PotentialItem.ItemData
				{
					product = ownProducts[idx],
					potentialSkillData = skillData,
					userPotentialSkill = userSkill
				});
				++listCount;
			}
		}

		// Repositioning runs after the loop because rows may have been added under the grid.
		_classicGrid.Reposition();
	}

	private void UpdateTeamPotentials()
	{
		var ownProducts = GameDB.product.FindAllByType(GoodsType.POTENTIAL_SKILL);
		ownProducts.Sort((x, y) => x.productId.CompareTo(y.productId));
		int listCount = 0;
		for (int idx = 0; idx < ownProducts.Count; idx++)
		{
			PotentialSkillData skillData = GameDB.product.FindPotentialSkillData(ownProducts[idx].goods.subType);
			UserPotentialSkill userSkill = AcSingleton<AcPlayerInfo>.Instance.p_potentialList.Find(x => x.skillId == skillData.characterSpecialty);
			// This is the complement of the classic filter: only owned TEAM-mode skills are kept.
			if (userSkill != null && skillData.playMode == PlayMode.TEAM)
			{
				if (listCount >= _teamPotentialItemList.Count)
				{
					AcUIL_Experiment_PotentialItem newPotentialItem = AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_Experiment_PotentialItem>(_teamGrid.transform, "UIL_Experiment_PotentialItem");
					newPotentialItem.Init();
					_teamPotentialItemList.Add(newPotentialItem);
				}

				_teamPotentialItemList[listCount].SetData(new AcUIL_Experiment_PotentialItem.ItemData
				{
					product = ownProducts[idx],
					potentialSkillData = skillData,
					userPotentialSkill = userSkill
				});
				++listCount;
			}
		}

		_teamGrid.Reposition();
	}

	public void ShowPotentialInfo(AcUIL_Experiment_PotentialItem.ItemData itemData)
	{
		// Deselects every row in both grids before the detail panel changes.
		_classicPotentialItemList.ForEach(x => x.Select(false));
		_teamPotentialItemList.ForEach(x => x.Select(false));

		_selectedPotentialTypeLabel.text = itemData.potentialSkillData.playMode == PlayMode.TEAM ? LocalizationDB.Dynamic("STORE_POTENTIAL_02") : LocalizationDB.Dynamic("STORE_POTENTIAL_01");
		var productName = AcProductConfig.GetProductName(itemData.product.productId);
		_selcetedPotentialNameLabel.text = AcProductConfig.GetLocalizationName(productName);
		_selectedPotentialIconSprite.spriteName = AcProductConfig.GetSpriteName(productName);
		// remainTime is read as milliseconds. 90,000,000 ms is 1 day 1 hour, so the first branch
		// shows 1 and 1 and drops the minutes. 5,400,000 ms is 0 days 1 hour 30 minutes, so the
		// second branch shows 1 and 30. Zero or a negative value falls to the unlimited label.
		TimeSpan remainTimeSpan = TimeSpan.FromMilliseconds(itemData.userPotentialSkill.remainTime);
		if (remainTimeSpan.Days > 0)
		{
			_selcetedPotentialAmountLabel.text = LocalizationDB.StringFormat("{0}일 {1}시간 남음", remainTimeSpan.Days, remainTimeSpan.Hours);
		}
		else if (remainTimeSpan.TotalMilliseconds > 0)
		{
			_selcetedPotentialAmountLabel.text = LocalizationDB.StringFormat("{0}시간 {1}분 남음", remainTimeSpan.Hours, remainTimeSpan.Minutes);
		}
		else
		{
			_selcetedPotentialAmountLabel.text = LocalizationDB.Dynamic("무기한");
		}
		// The description comes from the skill table keyed by characterSpecialty, the same key
		// used to match ownership.
		_selcetedPotentialDescLabel.text = GameDB.skill.Find(itemData.potentialSkillData.characterSpecialty).GetDesc();
	}
}
