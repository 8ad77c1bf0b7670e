/*
 * Fills a skill tooltip's name, condition, description and affecting-description labels, hides the
 * empty ones, and rewires anchors so the layout closes around hidden labels. The area's bottom
 * follows the description, or the affecting label when there is no description. The description's
 * bottom follows the affecting label when it is shown, otherwise a dummy sprite. Anchors are then
 * reset from the labels outward to the area and background.
 */
using UnityEngine;

public class ItempopupSkillTooptip : MonoBehaviour
{
	UISprite background;
	UISprite dummy;
	UILabel labelName;
	UILabel labelCondition;
	UILabel labelDesc;
	UILabel labelDescAffect;
	UIWidget area;

	void Awake()
	{
		background = AcGameObject.FindComponent<UISprite>(transform, "Background");
		dummy = AcGameObject.FindComponent<UISprite>(transform, "Dummy");
		area = AcGameObject.FindComponent<UIWidget>(transform, "Area_12");
		labelName = AcGameObject.FindComponent<UILabel>(transform, "Area_12/Name");
		labelCondition = AcGameObject.FindComponent<UILabel>(transform, "Area_12/Condition");
		labelDesc = AcGameObject.FindComponent<UILabel>(transform, "Desc");
		labelDescAffect = AcGameObject.FindComponent<UILabel>(transform, "Desc_Affecting");
	}

	public void UpdateLabel(string name, string condition, string desc, string descAffect)
	{
		labelName.text = name;
		labelCondition.text = condition;
		labelDesc.text = desc;
		labelDescAffect.text = descAffect;

		// An empty or null condition hides its label; any text shows it again.
		if (string.IsNullOrEmpty(condition))
		{
			labelCondition.gameObject.SetActive(false);
		}
		else
		{
			labelCondition.gameObject.SetActive(true);
		}

		if (string.IsNullOrEmpty(desc))
		{
			labelDesc.gameObject.SetActive(false);
			area.bottomAnchor.target = labelDescAffect.transform;
		}
		else
		{
			labelDesc.gameObject.SetActive(true);
			area.bottomAnchor.target = labelDesc.transform;
		}

		// Defaults that the next branch overrides in both cases.
		labelDescAffect.gameObject.SetActive(false);
		labelDesc.bottomAnchor.target = dummy.transform;

		if (string.IsNullOrEmpty(descAffect))
		{
			labelDescAffect.gameObject.SetActive(false);
			labelDesc.bottomAnchor.target = dummy.transform;
		}
		else
		{
			labelDescAffect.gameObject.SetActive(true);
			labelDesc.bottomAnchor.target = labelDescAffect.transform;
		}

		// The description is reset before the area that may be anchored to it, so the area uses
		// its new bounds.
		labelDesc.ResetAndUpdateAnchors();
		labelDescAffect.ResetAndUpdateAnchors();
		area.ResetAndUpdateAnchors();
		background.ResetAndUpdateAnchors();
	}
}
