/*
 * Plays a search sound and a grade-specific particle burst when an item is found. Awake caches
 * three child particle systems named "rare", "epic" and "legend". PlayFindItemEffect picks the
 * high or low sound by grade, hides all three bursts, then shows and plays the one for the grade.
 */
using BlackSurvival.Model;
using UnityEngine;

public class FindItemEffect : MonoBehaviour
{
	private ParticleSystem rare;

	private ParticleSystem epic;

	private ParticleSystem legend;

	private void Awake()
	{
		rare = AcGameObject.FindComponent<ParticleSystem>(base.transform, "rare");
		epic = AcGameObject.FindComponent<ParticleSystem>(base.transform, "epic");
		legend = AcGameObject.FindComponent<ParticleSystem>(base.transform, "legend");
	}

	public void PlayFindItemEffect(ItemGrade grade)
	{
		// Grades ranked above UNCOMMON get the high search sound.
		if (grade > ItemGrade.UNCOMMON)
		{
			AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.SEARCH_ITEM_HIGH);
		}
		else
		{
			AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.SEARCH_ITEM_LOW);
		}
		// Hiding every burst first restarts the effect even when the same grade repeats, and
		// clears a burst left over from a different grade.
		if (rare.gameObject.activeSelf)
		{
			rare.gameObject.SetActive(value: false);
		}
		if (epic.gameObject.activeSelf)
		{
			epic.gameObject.SetActive(value: false);
		}
		if (legend.gameObject.activeSelf)
		{
			legend.gameObject.SetActive(value: false);
		}
		// Grades without a case here, such as UNCOMMON, play only the sound.
		switch (grade)
		{
		case ItemGrade.RARE:
			rare.gameObject.SetActive(value: true);
			rare.Play();
			break;
		case ItemGrade.EPIC:
			epic.gameObject.SetActive(value: true);
			epic.Play();
			break;
		case ItemGrade.LEGEND:
			legend.gameObject.SetActive(value: true);
			legend.Play();
			break;
		}
	}
}
