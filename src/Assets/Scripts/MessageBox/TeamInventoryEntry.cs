/*
 * Drives one slot of the team inventory. Awake finds its child widgets by name, and SetItem fills
 * them from a TeamInvenBox and marks the slot dirty, so TeamInventory skips it until Clear.
 * OnClickItem opens the item popup for the stored FieldItem. An empty box shows the Empty lock and
 * disables the touch collider. The find effect plays only when the item code differs from the one
 * last shown.
 */
using DG.Tweening;
using UnityEngine;
using BlackSurvival.Model;

public class TeamInventoryEntry : MonoBehaviour
{
	public bool isMyInven;

	private GameObject EmptyLock;
	private BoxCollider2D touchCollider;

	private UITexture iconItem;
	private UILabel itemName;
	private UILabel itemPoint;
	private UILabel nickName;
	private GameObject markBroken;

	private FieldItem fieldItem;
	private FindItemEffect FindItem;
	private bool isDirty;
	/// <summary>
	/// Reset to 0 when an empty box arrives, so the same item showing up again after an empty
	/// update plays the find effect again.
	/// </summary>
	private int preItemCode;

	void Awake()
	{
		// The children named Empty, IconItem, Name, Point, Owner and IconBroken must exist under
		// this object, or the chained access on the lookup fails.
		EmptyLock = transform.Find("Empty").gameObject;
		iconItem = transform.Find("IconItem").GetComponent<UITexture>();
		itemName = transform.Find("Name").GetComponent<UILabel>();
		itemPoint = transform.Find("Point").GetComponent<UILabel>();
		nickName = transform.Find("Owner").GetComponent<UILabel>();
		markBroken = transform.Find("IconBroken").gameObject;
		touchCollider = AcGameObject.FindComponent<BoxCollider2D>(this.transform, "BG");
		FindItem = AcGameObject.FindComponent<FindItemEffect>(this.transform, "FindItem");

		itemName.text = "";
		itemPoint.text = "";
		fieldItem = null;
		SetItemIcon(null);
	}

	public bool IsDirty() { return isDirty; }

	/// <summary>
	/// With isEmpty true this blanks the icon and labels, shows the lock and disables the collider;
	/// otherwise it only hides the lock and enables the collider, leaving the text to the caller.
	/// The broken mark follows isBroken in both cases.
	/// </summary>
	void SetBoxType(bool isEmpty, bool isBroken = false)
	{
		if (isEmpty)
		{
			iconItem.mainTexture = null;
			EmptyLock.SetActive(true);
			touchCollider.enabled = false;
			itemName.text = "";
			itemPoint.text = "";
		}
		else
		{
			EmptyLock.SetActive(false);
			touchCollider.enabled = true;
		}

		markBroken.SetActive(isBroken);
	}

	public void Clear()
	{
		isDirty = false;
	}

	public void SetItem(string nickName, TeamInvenBox item)
	{
		isDirty = true;
		if (isMyInven)
		{
			// The own slot always shows the literal "Me" and ignores the passed nickname.
			this.nickName.text = "Me";
		}
		else
		{
			this.nickName.text = nickName;
		}

		if (!item.IsEmpty())
		{
			this.fieldItem = item.fieldItem;

			// Only a change of item code replays the find effect, so repeated updates with the
			// same item just refresh the icon and labels.
			if (preItemCode != item.itemCode)
			{
				preItemCode = item.itemCode;
				ShowFindEffect(item.fieldItem.ItemData.itemGrade);
			}
			SetItemIcon(fieldItem.ItemData);
			itemName.text = item.fieldItem.GetFieldCompleteName();
			itemPoint.text = item.fieldItem.GetFieldCompletePoint();
			// weaponAlmostBroken decides whether the broken mark is shown.
			SetBoxType(false, fieldItem.weaponAlmostBroken);
		}
		else
		{
			this.fieldItem = null;
			preItemCode = 0;

			itemName.text = string.Empty;
			itemPoint.text = string.Empty;
			SetBoxType(true, false);
		}

	}

	private void ShowFindEffect(ItemGrade bType)
	{
		FindItem.PlayFindItemEffect(bType);
	}

	void SetItemIcon(ItemData itemData)
	{
		if (itemData != null)
		{
			iconItem.mainTexture = itemData.GetIconTexture();
		}
		else
		{
			iconItem.mainTexture = null;
		}
	}

	public void OnClickItem()
	{
		// fieldItem is null after an empty box and before any SetItem call.
		if (this.fieldItem == null)
		{
			AcLogger.LogError("[TeamInvetory] field item is null");
			return;
		}

		// The click sound plays before the guards below, so a blocked click still makes a sound.
		AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);

		// 캐스팅창이 열려있을 떄 아이템 정보창 못열게 (단, 감염치료제 정당,회복제,기브스는 예외)
		if (MonoBehaviourInstance<CastingUI>.inst.IsOpened() && MonoBehaviourInstance<CastingUI>.inst.getCastingType() != CastingType.HP_CURE && MonoBehaviourInstance<CastingUI>.inst.getCastingType() != CastingType.ST_CURE && MonoBehaviourInstance<CastingUI>.inst.getCastingType() != CastingType.BANDAGE)
		{
			AcLogger.Debug("[Ingame_Basic.OnClickHaveItem] when opened castingUI, can't open itemPopUp");
			return;
		}

		// 아이템 검색 중일 떄 아이템 정보창 못열게.
		if (!Ingame_Panel<Ingame_Basic>.inst.IsReadySearch())
		{
			AcLogger.Debug("[Ingame_Basic.OnClickHaveItem] when search item, can't open itemPopUp");
			return;
		}

		// 게임중일 때 아이템 정보창 못열게
		if (Ingame.inst.game.gameStatus == GameContext.IngameStatus.Battle)
		{
			AcLogger.Debug("[Ingame_Basic.OnClickHaveItem] when game status is battle, can't open itemPopUp");
			return;
		}

		// Once every guard passes, the popup is filled with this item in team-inventory mode and
		// then opened.
		Ingame_Panel<Ingame_ItemPopup>.inst.SetItemBasic(fieldItem, true);
		Ingame_Panel<Ingame_ItemPopup>.inst.SetItemBtnStatus(Ingame_ItemPopup.PopupType.TeamInventory, fieldItem);
		Ingame_Panel<Ingame_ItemPopup>.inst.openPopup();
	}
}
