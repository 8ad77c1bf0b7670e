/*
 * Shows a teammate's search result text and, for a found-item result, up to three found items
 * below it.
 */
using UnityEngine;
using BlackSurvival.Model;

public class TeamSearchResultView : MonoBehaviour
{
	public UILabel desc;
	public TeamEquipedItem[] findItemsView;
	public GameObject findItem;

	void Awake()
	{
	}

	public void SetResult(BattleSearchResultType resultType, FieldItem[] items, string desc)
	{
		if (gameObject.activeSelf == false)
		{
			gameObject.SetActive(true);
		}

		this.desc.text = desc;

		// Item results move the text up to y 60 to make room for the item row; other results put
		// it at y 0 and hide the row.
		if (resultType == BattleSearchResultType.FIND_FIELD_ITEM)
		{
			this.desc.transform.localPosition = new Vector3(this.desc.transform.localPosition.x, 60);
			SetFindItems(items);
			findItem.SetActive(true);
		}
		else
		{
			this.desc.transform.localPosition = new Vector3(this.desc.transform.localPosition.x, 0);
			findItem.SetActive(false);
		}
	}

	void SetFindItems(FieldItem[] items)
	{
		if (items == null || items.Length == 0)
		{
			AcLogger.LogError("[TeamSearchResultView] There is no items");
			return;
		}

		const int findItemCount = 3;

		// Example: two items fill slots 0 and 1 and hide slot 2; items past the third are not
		// shown.
		for (int i = 0; i < findItemCount; i++)
		{
			if (items.Length > i)
			{
				findItemsView[i].SetItem(items[i].ItemData);
				findItemsView[i].gameObject.SetActive(true);
			}
			else
			{
				findItemsView[i].gameObject.SetActive(false);
			}
		}
	}
}
