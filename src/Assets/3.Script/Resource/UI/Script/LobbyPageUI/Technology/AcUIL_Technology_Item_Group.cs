/*
 * Displays one goods category as a scroll-view row. The row has a heading, an optional warning
 * line, and a grid with one child item view per roulette goods entry. SetData takes a GroupData
 * and sets the labels from its goods type. It then grows a reused list of child views to fit the
 * entries and repositions the grid, then the outer table. Child views are created once and kept.
 * Any extras beyond the current count are hidden rather than destroyed.
 */
using System;
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_Technology_Item_Group : AcUIScrollViewItem
{
	public class GroupData
	{
		public GoodsType goodsType;

		public List<RouletteGoods> rouletteGoods;
	}

	private UITable _table;

	private UILabel _nameLabel;

	private UILabel _warnLabel;

	private UIGrid _itemGrid;

	private List<AcUIL_Technology_Item> _itemList = new List<AcUIL_Technology_Item>();

	protected override void _Init()
	{
		AcGameObject.FindComponent(base.gameObject, "Table", ref _table);
		AcGameObject.FindComponent(base.gameObject, "Label", ref _nameLabel);
		AcGameObject.FindComponent(base.gameObject, "Label_Warn", ref _warnLabel);
		AcGameObject.FindComponent(base.gameObject, "Grid_Item", ref _itemGrid);
	}

	public override void SetData(object data)
	{
		// A null payload or any other payload type is ignored, so the row keeps whatever it showed
		// before.
		if (data != null && data is GroupData)
		{
			GroupData groupData = data as GroupData;
			SetLabel(groupData.goodsType);
			SetItemData(groupData.rouletteGoods);
			// SetItemData has already repositioned the grid, so the table lays itself out last,
			// after the heading, warning and grid have their new sizes.
			_table.Reposition();
		}
	}

	private void SetLabel(GoodsType goodsType)
	{
		// The warning is hidden first so that only the two cases below that turn it back on ever
		// show it.
		_warnLabel.gameObject.SetActive(value: false);
		switch (goodsType)
		{
		case GoodsType.CHARACTER_SKIN:
			_nameLabel.text = LocalizationDB.Dynamic("한정 스킨");
			_warnLabel.gameObject.SetActive(value: true);
			_warnLabel.text = LocalizationDB.Dynamic("한정 스킨 주의사항");
			break;
		case GoodsType.LIVE2D_SKIN_TICKET:
			_nameLabel.text = LocalizationDB.Dynamic("GoodsType/Name/LIVE2D_SKIN");
			_warnLabel.gameObject.SetActive(value: true);
			_warnLabel.text = LocalizationDB.Dynamic("라이브 티켓 주의사항");
			break;
		case GoodsType.FURNITURE:
			_nameLabel.text = LocalizationDB.Dynamic("데코");
			break;
		case GoodsType.BACKGROUND:
			_nameLabel.text = LocalizationDB.Dynamic("테마");
			break;
		case GoodsType.ANNOUNCE:
			_nameLabel.text = LocalizationDB.Dynamic("GoodsType/Name/ANNOUNCE");
			break;
		case GoodsType.LANTERN:
			_nameLabel.text = LocalizationDB.Dynamic("GoodsType/Name/LANTERN");
			break;
		case GoodsType.EMOTICON:
			_nameLabel.text = LocalizationDB.Dynamic("GoodsType/Name/EMOTICON");
			break;
		case GoodsType.AVATAR:
			_nameLabel.text = LocalizationDB.Dynamic("GoodsType/Name/AVATAR");
			break;
		// CHARACTER_VOICE and any type not listed set no heading, so the name label keeps its
		// previous text.
		case GoodsType.CHARACTER_VOICE:
			break;
		}
	}

	private void SetItemData(List<RouletteGoods> rouletteGoods)
	{
		// The difference is zero or negative when enough views already exist, and then no views
		// are created. For example, 5 goods with 3 pooled views creates 2 more.
		int num = rouletteGoods.Count - _itemList.Count;
		for (int i = 0; i < num; i++)
		{
			AcUIL_Technology_Item item = AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_Technology_Item>(_itemGrid.transform, "UIL_Technology_Item");
			_itemList.Add(item);
		}
		for (int j = 0; j < _itemList.Count; j++)
		{
			if (j < rouletteGoods.Count)
			{
				_itemList[j].gameObject.SetActive(value: true);
				// Each active view is re-initialised before it receives its goods, on every
				// SetData call.
				_itemList[j].Init();
				_itemList[j].SetData(rouletteGoods[j]);
			}
			else
			{
				// Surplus views are hidden but kept for later reuse. For example, 2 goods with 5
				// pooled views hides the last 3.
				_itemList[j].gameObject.SetActive(value: false);
			}
		}
		_itemGrid.Reposition();
	}
}
