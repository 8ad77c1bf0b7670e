/*
 * Recycles a pool of RecordListItem rows to show a battle history of any length in an NGUI scroll
 * view. Awake builds the pool and hooks Routine to panel clip movement. Init wraps each
 * BattleHistory in a RecordItem that keeps its expanded state, then binds the first rows. During
 * scrolling, Routine moves the row at one end to the other end, loads the neighbouring record into
 * it, and shifts the scroll view by that row's height. objList order is the on-screen order, and
 * index is the itemList position shown by objList[0].
 */
using System;
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

public class RecordListManager : MonoBehaviour
{
	/// <summary>
	/// Number of rows created for the pool. It is also the window that Routine and MoveToLast
	/// assume: the row after the window takes itemList[index + ROW_COUNT].
	/// </summary>
	private const int ROW_COUNT = 8;

	private UIScrollView scrollView;
	private UIPanel uiPanel;
	private UITable uiTable;

	private List<RecordListItem> objList = new List<RecordListItem>();
	private List<RecordItem> itemList = new List<RecordItem>();
	/// <summary>
	/// Maps each row to the record it currently shows, so the row's expanded state can be saved
	/// before it is rebound.
	/// </summary>
	private Dictionary<RecordListItem, RecordItem> itemObjMap = new Dictionary<RecordListItem, RecordItem>();

	private int index = 0;
	private bool needWraping = true;

	public void Awake()
	{
		objList.AddRange(transform.GetComponentsInChildren<RecordListItem>());
		if (objList.Count < ROW_COUNT)
		{
			for (int i = 0; i < ROW_COUNT; i++)
			{
				var record = CreateRecordItem();
				objList.Add(record);
				// Gives each new row its own 20-wide depth block, so overlapping rows draw in a
				// fixed order.
				record.SetDepth(i);
				record.gameObject.SetActive(false);
			}
		}
		scrollView = NGUITools.FindInParents<UIScrollView>(transform);
		uiPanel = NGUITools.FindInParents<UIPanel>(transform);
		uiTable = transform.GetComponent<UITable>();
		uiTable.sorting = UITable.Sorting.Custom;
		// The table orders children by their position in objList. Reordering objList and then
		// calling Reposition moves the rows on screen.
		uiTable.onCustomSort = (x, y) => objList.FindIndex(z => z.transform == x).CompareTo(objList.FindIndex(z => z.transform == y));

		uiPanel.onClipMove = a => Routine();
	}

	private RecordListItem CreateRecordItem()
	{
		GameObject go = AcSingleton<AcResourceManager>.Instance.LoadPrefab("RecordItem");
		var newGameObj = GameObject.Instantiate(go);
		newGameObj.transform.parent = transform;
		newGameObj.transform.localScale = Vector3.one;
		newGameObj.transform.localPosition = Vector3.zero;
		var record = newGameObj.GetComponent<RecordListItem>();
		record.Init();
		return record;
	}

	public void Init(List<BattleHistory> battleHistory)
	{
		itemList.Clear();
		itemObjMap.Clear();
		battleHistory.ForEach(x => itemList.Add(new RecordItem(x)));
		
		// Recycling runs only when there are at least ROW_COUNT records.
		needWraping = battleHistory.Count >= ROW_COUNT;

		index = 0;
		for (int i = 0; i < objList.Count && i < itemList.Count; i++)
		{
			itemObjMap.Add(objList[i], itemList[i]);
			objList[i].LoadData(itemList[i].GetBattleHistory(), itemList[i].isExtened);
		}
		// Rows beyond the record count are hidden.
		for (int i = itemList.Count; i < objList.Count; i++)
			objList[i].gameObject.SetActive(false);
		uiTable.Reposition();
		scrollView.ResetPosition();
	}

	public void Routine()
	{
		if (!needWraping)
			return;

		// Moves at most one row per clip move.
		if (objList[0].IsShowing())
		{
			if (index == 0)
				return;
			MoveToFirst(objList[objList.Count - 1]);
			--index;
		}
		else if (objList[objList.Count - 1].IsShowing())
		{
			// Stops when the last record is already bound. For example, with 20 records and index
			// 12, 12 + 8 = 20, so nothing moves.
			if (index + ROW_COUNT >= itemList.Count)
				return;
			MoveToLast(objList[0]);
			++index;
		}
	}

	private void MoveToFirst(RecordListItem trans)
	{
		
		// Stores the outgoing record's expanded state before the row is rebound to the previous
		// record.
		itemObjMap[trans].isExtened = trans.IsOpend();
		itemObjMap[trans] = itemList[index - 1];
		trans.LoadData(itemList[index - 1].GetBattleHistory(), itemList[index - 1].isExtened);
		var b = NGUIMath.CalculateRelativeWidgetBounds(trans.transform);

		objList.Remove(trans);
		objList.Insert(0, trans);
		
		// Wrapping is turned off while Reposition and MoveRelative run, so clip moves they trigger
		// do not re-enter Routine.
		needWraping = false;
		uiTable.Reposition();
		float d = Mathf.Abs(b.extents.y) * 2f;
		scrollView.MoveRelative(new Vector3(0f, d, 0f));
		needWraping = true;
	}

	private void MoveToLast(RecordListItem trans)
	{
		var b = NGUIMath.CalculateRelativeWidgetBounds(trans.transform);
		itemObjMap[trans].isExtened = trans.IsOpend();
		itemObjMap[trans] = itemList[index + ROW_COUNT];
		trans.LoadData(itemList[index + ROW_COUNT].GetBattleHistory(), itemList[index + ROW_COUNT].isExtened);

		objList.Remove(trans);
		objList.Add(trans);
		needWraping = false;
		// The extent is truncated before doubling: an extent of 37.6 gives a shift of 74.
		int d = (int)Mathf.Abs(b.extents.y) * 2;
		scrollView.MoveRelative(new Vector3(0f, -d, 0f));
		uiTable.Reposition();
		needWraping = true;
	}
	

	/// <summary>
	/// Pairs a BattleHistory with the expanded flag that persists while rows are recycled.
	/// </summary>
	private class RecordItem
	{
		public bool isExtened = false;
		private BattleHistory battleHistory;
		public RecordItem(BattleHistory battleHistory)
		{
			this.battleHistory = battleHistory;
		}

		public BattleHistory GetBattleHistory()
		{
			return battleHistory;
		}
	}
}
