/*
 * Places a tooltip over a selected item, fills its name and a one-line stat description from the
 * item database, and hides it again after three seconds. Each call to Open stops any pending close
 * coroutine and starts a new one, so opening again restarts the timer. The item code kept by Open
 * is what OnClickRequestItem sends to the team.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemToolTip : MonoBehaviour 
{
	public UILabel itemName;
	public UILabel itemDesc;

	private IEnumerator coWait;

	private int selectedItemCode;

	// 캐릭터 위치 보정값(UI재정렬 으로 인한 보정)
	private float adjustedPositionY = -55f;

	void Awake()
	{
	}

	public void Open(int itemCode, Transform transSelectedItem)
	{
		// Stops the previous auto-close so only one timer can hide the tooltip.
		if (coWait != null)
		{
			StopCoroutine(coWait);
			coWait = null;
		}
		// Position is updated even for code 0, before the tooltip is hidden.
		SetPosition(transSelectedItem, adjustedPositionY);
		if (itemCode == 0)
		{
			gameObject.SetActive(false);
			return;
		}
		selectedItemCode = itemCode;
		SetDesc(GameDB.item.Find(itemCode));
		gameObject.SetActive(true);

		// coWait is always null at this point, so a fresh enumerator is made on every open; a
		// finished IEnumerator cannot be started again.
		if (coWait == null)
		{
			coWait = WaitAutoClose(3f);
		}
		StartCoroutine(coWait);
	}

	private void SetPosition(Transform transSelectedItem, float adjustedPositionY)
	{
		// Moves to the item's world x and y first, then shifts local y by the offset, so -55 puts
		// the tooltip 55 units below the item in parent space.
		gameObject.transform.position = new Vector2(transSelectedItem.position.x, transSelectedItem.position.y);
		gameObject.transform.localPosition = new Vector2(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + adjustedPositionY);
	}

	private void SetDesc(ItemData itemData)
	{		
		itemName.text = itemData.GetItemColorName();
		var itemDescStr = string.Empty;
		var point = 0;
		if (itemData.properties != null && itemData.properties.Count > 0)
		{
			// Only the first property's value is floored and used, e.g. 12.7 becomes 12; it
			// appears only in the two food descriptions.
			point = (Mathf.FloorToInt(itemData.properties[0].value));
		}

		switch (itemData.itemType)
		{
			case BlackSurvival.Model.ItemType.WEAPON:
				itemDescStr = LocalizationDB.StringFormat("공격력 +{0}", itemData.GetActivePoint());
				break;
			case BlackSurvival.Model.ItemType.ARM_PROTECTOR:
			case BlackSurvival.Model.ItemType.CHEST_PROTECTOR:
			case BlackSurvival.Model.ItemType.HEAD_PROTECTOR:
			case BlackSurvival.Model.ItemType.LEG_PROTECTOR:
			case BlackSurvival.Model.ItemType.TRINKET:
				itemDescStr = LocalizationDB.StringFormat("방어력 +{0}", itemData.GetActivePoint());
				break;
			case BlackSurvival.Model.ItemType.AMMO:
				itemDescStr = LocalizationDB.Dynamic("장전용");
				break;
			case BlackSurvival.Model.ItemType.STAMINA_FOOD:
				itemDescStr = "스테미너 +" + point.ToString();
				break;
			case BlackSurvival.Model.ItemType.HEALTH_FOOD:
				itemDescStr = "체력 +" + point.ToString();
				break;
			// Item types not listed here show "???".
			default:
				itemDescStr = "???";
				break;
		}

		itemDesc.text = itemDescStr;
	}


	private IEnumerator WaitAutoClose(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

		if (gameObject.activeSelf)
		{
			gameObject.SetActive(false);
		}
	}

	public void OnClickRequestItem()
	{
		AcLogger.DebugHighlight("[ItemToolTip.OnClickRequestItem]");
		Ingame_Socket.Instance.SendTeamAlert(TeamAlertType.RequestItem, selectedItemCode, string.Empty);
	}
}
