/*
 * Fills a grid with one button per Lumia monster class, cloned from a hidden template and showing
 * the monster's name and a cropped full texture. A click opens the mob detail popup for that
 * monster class. If the monster list is null, the error is logged and the grid stays empty.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_DictionaryPart_WildAnimals : AcUIPart
{
	private UIGrid _grid;

	private void Awake()
	{
		AcGameObject.FindComponent(base.gameObject, "Grid", ref _grid);
	}

	private void Start()
	{
		GameObject gameObject = AcGameObject.FindChild(base.gameObject, "WildAnimalsItem");
		// The template is hidden before cloning, so each clone is activated explicitly below.
		gameObject.SetActive(value: false);
		List<MonsterData> list = GameDB.monster.FindClassAll(MapType.LUMIA);
		if (list == null)
		{
			AcLogger.LogError("MonsterClassData List is null");
			return;
		}
		foreach (MonsterData data in list)
		{
			GameObject obj = Object.Instantiate(gameObject);
			AcUIUtill.SetParent(obj, _grid.gameObject.transform, AcUIUtill.AcE_InitializeType.ZeroPositionStays);
			obj.SetActive(value: true);
			AcSingleton<AcUIManager>.Instance.SetUILabel(obj, "Label_CharacterName", data.GetName(), build_string_key: false);
			// The class is padded to three digits: class 7 loads "MobFull_007".
			AcSingleton<AcUIManager>.Instance.CreateTexture(obj, "Texture_Character", $"MobFull_{data.monsterClass:000}").uvRect = data.GetTextureUVRect();
			obj.GetComponent<AcUIButton>().EventClick(delegate
			{
				// The foreach variable is fresh on each pass, so each button's closure keeps its
				// own monster.
				OnClick_Btn_Monster(data);
			});
		}
		_grid.Reposition();
	}

	public override bool _OnBack()
	{
		return false;
	}

	public override void _ChangePart()
	{
	}

	public override void _ClosePart()
	{
	}

	private void OnClick_Btn_Monster(MonsterData data)
	{
		if (data != null)
		{
			AcSingleton<AcUIPopupManager>.Instance.p_mobDetail.SetData(data.monsterClass);
		}
	}
}
