/*
 * Base view for one teammate row. Init stores the nickname and user number, marks the row as
 * taken, fills nickname, level and portrait, and activates the object. It then refreshes the
 * mastery text, the equipment icons and the slayer tag. Clear frees the row and hides it, and
 * IsSamePlayer matches rows by nickname.
 */
using System.Collections;
using System.Collections.Generic;
using BlackSurvival.Model;

using UnityEngine;

public abstract class TeamPlayerViewParent : MonoBehaviour
{
	public bool isdirty;

	public string userNickName;

	public int userNumber;

	public GameObject tagSlayer;
	public UITexture profile;
	public UILabel nickName;
	public UILabel level;
	public UILabel killDeath;
	public UILabel topMastery;
	public TeamPlayerEquipments equipments;

	IEnumerator coReviveTimer;

	void Awake()
	{
	}

	public void Init(int userNumber, string nickName, Texture2D profile, int level, int weaponType, VeteranGrade veteranGrade, bool isSlayer, Equipments equipments)
	{
		this.userNickName = nickName;
		this.userNumber = userNumber;
		// isdirty marks the row as taken until Clear.
		this.isdirty = true;

		this.nickName.text = nickName;
		SetLevel(level);
		this.profile.mainTexture = profile;

		if (gameObject.activeSelf == false)
		{
			gameObject.SetActive(true);
		}

		UpdateMastery(weaponType, veteranGrade);
		UpdateEquipments(weaponType, equipments);
		SetSlayer(isSlayer);
	}

	protected void UpdateEquipments(int weaponType, Equipments equipments)
	{
		// Without an assigned TeamPlayerEquipments the update is logged and skipped.
		if (this.equipments == null)
		{
			AcLogger.LogError("[TeamPlayerViewPareant.UpdateEquipment] this.equipment is null");
			return;
		}
		this.equipments.UpdateEquipments(weaponType, equipments);
	}

	public void SetSlayer(bool isOn)
	{
        tagSlayer.SetActive(isOn);
    }

    public void UpdateMastery(int weaponeType, VeteranGrade veteranGrade)
	{
		// The text is the weapon type's name, a space, then the veteran grade's name.
		topMastery.text = string.Format("{0} {1}", ((AcE_WEAPON_TYPE)weaponeType).GetName(), VeteranGradeExtension.GetName(veteranGrade));
	}

	/// <summary>
	/// Only the slayer tag changes; the kill count is not displayed.
	/// </summary>
	public void UpdateKillCount(int kill, bool isSlayer)
	{
        SetSlayer(isSlayer);
    }

    public void Clear()
	{
		userNickName = "";
		userNumber = 0;
		this.isdirty = false;

		if (gameObject.activeSelf)
		{
			gameObject.SetActive(false);
		}
		else
		{
			AcLogger.DebugHighlight("[TeamPlayersViewEntry] Deactive : gameObject is already deactive");
		}
	}

	public bool IsSamePlayer(string nickName)
	{
		// string.Equals compares ordinally and case-sensitively.
		if (userNickName.Equals(nickName))
		{
			return true;
		}
		return false;
	}

	public void SetLevel(int level)
	{
		// A level of 0 or below is shown as Lv.1.
		if (level <= 0) level = 1;

		this.level.text = string.Format("Lv.{0}", level);
	}
}
