/*
 * Shows one avatar cell in a lab's avatar list: thumbnail, name, and a placed tag and border
 * colour. The placed state comes from SDCharacterManager.Exist for the current lab and avatar
 * code. It is recomputed whenever the manager raises onAvatarListUpdate. A click flips isUsing in
 * advance and opens the shared confirmation popup to remove or place the avatar, or to report a
 * full lab. The popup's actions then settle isUsing and call into the manager.
 */
using System;
using System.Text;
using BlackSurvival.Model;
using BlackSurvival.Resource;
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class AvatarItem : MonoBehaviour
{
	protected UITexture texture;

	protected UISprite boxBorder;

	protected UILabel nameLabel;

	protected Transform placedTag;

	protected UIWidget widget;

	protected ArchTweenButton archTweenButton;

	protected bool isUsing;

	protected AvatarType avatarType;

	protected LabType labType;

	protected long currentLabNum;

	protected void Awake()
	{
		Init();
		// Subscribing here keeps the tag in step with placement changes made by other cells.
		SingletonMonoBehaviour<SDCharacterManager>.Instance.onAvatarListUpdate.Add(new EventDelegate(UpdateState));
	}

	/// <summary>
	/// Each reference is resolved once. Init is also called from SetAvatar and Reset, so those work
	/// even when they run before Awake.
	/// </summary>
	public void Init()
	{
		if (texture == null)
		{
			texture = AcGameObject.FindComponent<UITexture>(base.transform, "Texture");
		}
		if (nameLabel == null)
		{
			nameLabel = AcGameObject.FindComponent<UILabel>(base.transform, "Name");
		}
		if (placedTag == null)
		{
			placedTag = AcGameObject.FindComponent<Transform>(base.transform, "Placed");
		}
		if (boxBorder == null)
		{
			boxBorder = AcGameObject.FindComponent<UISprite>(base.transform, "Border");
		}
		if (widget == null)
		{
			widget = GetComponent<UIWidget>();
		}
		if (archTweenButton == null)
		{
			archTweenButton = GetComponent<ArchTweenButton>();
			// Clears the existing click handlers, so OnClickItem is the only one.
			archTweenButton.onClick.Clear();
			archTweenButton.onClick.Add(new EventDelegate(OnClickItem));
		}
	}

	public void SetAvatar(LabType labType, long labNum, InvenGoods invenGoods)
	{
		Init();
		this.labType = labType;
		currentLabNum = labNum;
		widget.alpha = 1f;
		AvatarType avatarType = GameDB.product.FindAvatar(invenGoods.subType);
		// An avatar code missing from the product DB shows a "NO DATA" cell that is never marked
		// as placed.
		if (avatarType == null)
		{
			texture.mainTexture = null;
			nameLabel.text = "NO DATA";
			placedTag.gameObject.SetActive(value: false);
			isUsing = false;
			return;
		}
		this.avatarType = avatarType;
		AcThumbnailGoodsResource acThumbnailGoodsResource = invenGoods.ResourceMeta<AcThumbnailGoodsResource>();
		texture.mainTexture = null;
		texture.mainTexture = acThumbnailGoodsResource.GetThumTexture();
		nameLabel.text = invenGoods.GetName();
		UpdateState();
	}

	protected void UpdateState()
	{
		if (avatarType != null && SingletonMonoBehaviour<SDCharacterManager>.Instance.Exist(currentLabNum, avatarType.p_code))
		{
			placedTag.gameObject.SetActive(value: true);
			// Placed avatars get a blue border, and unplaced ones a white border.
			boxBorder.color = new Color32(100, 160, 240, byte.MaxValue);
			isUsing = true;
		}
		else
		{
			placedTag.gameObject.SetActive(value: false);
			boxBorder.color = Color.white;
			isUsing = false;
		}
	}

	public void OnClickItem()
	{
		// Flipped first, so the branch follows the new value: a placed avatar (true becomes false)
		// gets the removal prompt.
		isUsing = !isUsing;
		if (avatarType != null)
		{
			StringBuilder stringBuilder = new StringBuilder();
			// The code is zero-padded to five digits, so 42 becomes "00042".
			string text = LocalizationDB.Dynamic($"GoodsName/AVATAR/{avatarType.p_code:00000}");
			if (!isUsing)
			{
				stringBuilder.AppendLine(LocalizationDB.StringFormat("{0}를 해제하겠습니까?", text));
				AcSingleton<AcUIPopupManager>.Instance.p_sdRoom.SetData(new Tuple<string, string, Action, Action, string>(stringBuilder.ToString(), LocalizationDB.Dynamic("아바타 해제"), RemoveCallback, CancelCallback, string.Empty));
			}
			else if (SingletonMonoBehaviour<SDCharacterManager>.Instance.IsAvailableInLab(currentLabNum))
			{
				stringBuilder.AppendLine(LocalizationDB.StringFormat("{0}를 배치하겠습니까?", text));
				string text2 = LocalizationDB.IgnoreDynamic($"GoodsBuff/AVATAR/{avatarType.p_code:00000}");
				// A non-empty buff text is added in red with NGUI colour tags.
				if (!string.IsNullOrEmpty(text2))
				{
					stringBuilder.AppendLine();
					stringBuilder.AppendLine($"[FF0000]{text2}[-]");
				}
				stringBuilder.AppendLine();
				stringBuilder.Append(LocalizationDB.Dynamic("(중복 배치 시 효과가 중첩되지 않습니다.)"));
				AcSingleton<AcUIPopupManager>.Instance.p_sdRoom.SetData(new Tuple<string, string, Action, Action, string>(stringBuilder.ToString(), LocalizationDB.Dynamic("아바타 배치"), AddCallback, CancelCallback, string.Empty));
			}
			else
			{
				// A full lab gets a notice whose OK is CancelCallback and that has no cancel
				// action. The popup then runs CancelCallback for every dismissal, so isUsing is
				// always reverted.
				AcSingleton<AcUIPopupManager>.Instance.p_sdRoom.SetData(new Tuple<string, string, Action, Action, string>(LocalizationDB.Dynamic("더 이상 아바타를 배치할 수 없습니다"), string.Empty, CancelCallback, null, string.Empty));
			}
		}
	}

	public void AddCallback()
	{
		// Undoes the flip made on click. UpdateState then sets the real value from the manager.
		isUsing = !isUsing;
		SingletonMonoBehaviour<SDCharacterManager>.Instance.AddAvatar(avatarType);
		UpdateState();
	}

	public void CancelCallback()
	{
		// Undoes the flip made in OnClickItem when the prompt is declined.
		isUsing = !isUsing;
	}

	public void RemoveCallback()
	{
		// isUsing is not flipped here, because UpdateState recomputes it from the manager.
		SingletonMonoBehaviour<SDCharacterManager>.Instance.RemoveAvater(avatarType.p_code);
		UpdateState();
	}

	public void Reset()
	{
		Init();
		// Hides the cell with alpha 0. SetAvatar restores alpha 1.
		widget.alpha = 0f;
		texture.mainTexture = null;
		nameLabel.text = string.Empty;
	}
}
