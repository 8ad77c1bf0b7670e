/*
 * Extends the shared teammate view with a field name, an HP bar, a death animation and a low-HP
 * warning. SetProfile runs the base Init and then UpdateStatus. UpdateStatus refreshes level,
 * field, mastery and equipment and turns the HP ratio into the bar value. At or below 0.3 a
 * coroutine pulses the portrait and bar red, above 0.3 the pulse stops, and at zero the portrait
 * turns gray. The coroutine also checks the bar on every step and stops once it rises above 0.3.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using BlackSurvival.Model;

public class TeamPlayerStatusViewEntry : TeamPlayerViewParent
{
	public UILabel fieldName;
	public UIProgressBar hp;

	public LabelEffector labelEffector;
	public UISpriteAnimation animationDead;

	protected int fieldType;

	/// <summary>
	/// Seconds for each flicker phase: the fade to red, the fade back, and the pauses at red and at
	/// the original color.
	/// </summary>
	public float durationRed = 0.05f;
	public float durationOriginal = 1.5f;
	public float durationWaitAtRed = 0.5f;
	public float durationWaitAtWhite = 0.5f;

	/// <summary>
	/// Portrait tint at the red peak, partly transparent.
	/// </summary>
	public Color targetColor = new Color(1f, 0f, 0f, 200f / 255.0f);
	public Color blankColor = new Color(0, 0, 0, 0);
	public Color safeColor = new Color(13f / 255.0f, 174f / 255.0f, 0f / 255.0f, 255 / 255.0f);

	Color originColor;
	IEnumerator coFlickering;
	/// <summary>
	/// True from the coroutine's first step until StopFlickering, so StartFlickering never starts a
	/// second pulse over a running one.
	/// </summary>
	bool isPlaying;
	float lastHP;
	float currentHP;

	enum Phase
	{
		waitAtWhite,
		red,
		waitAtRed,
		original
	}

	void Awake()
	{
        animationDead.enabled = false;
	}

	public void SetProfile(int userNumber, string nickName, Texture2D profile, float currentHP, float maxHP, int level, int fieldType, int weaponType, VeteranGrade veteranGrade, bool isSlayer, Equipments equipments)
	{
		lastHP = currentHP;
		Init(userNumber, nickName, profile, level, weaponType, veteranGrade, isSlayer, equipments);
		UpdateStatus(currentHP, maxHP, level, fieldType, weaponType, veteranGrade, equipments);
	}

	/// <summary>
	/// 팀원 상태 표시
	/// </summary>
	public void UpdateStatus(float currentHP, float maxHP, int level, int fieldType, int weaponType, VeteranGrade veteranGarade, Equipments equipments)
	{
		this.fieldType = fieldType;

		SetLevel(level);
		UpdateSameField(Ingame.inst.player.currentFieldType);
		UpdateMastery(weaponType, veteranGarade);
		UpdateEquipments(weaponType, equipments);
		this.currentHP = currentHP;

		if (lastHP != currentHP)
		{
			lastHP = currentHP;
		}

		// Example: 45 of 150 HP gives 0.3, which already flickers; 200 of 150 is capped at 1.
		var value = currentHP / maxHP;

		if (value > 1.0f)
			value = 1.0f;

		hp.value = value;

		if (value <= 0)
		{
			// StopFlickering resets the portrait and bar colors before the portrait goes gray.
			StopFlickering();
			profile.GrayScale(true);
		}
		else
		{
			profile.GrayScale(false);

			if (value <= 0.3f)
			{
				StartFlickering();
			}
			else
			{
				StopFlickering();
			}
		}


	}

	public void ShowDeadAnimation()
	{
		// Skipped while this entry is inactive or disabled.
		if (!this.isActiveAndEnabled)
		{
			AcLogger.Debug("[TeamPlayerStatusViewEntry.ShowdeadAnimation] isActiveAndEnabled = false");
			return;
		}

        // Restarts the death sprite from its first frame and plays it once at 8 frames per second.
        animationDead.enabled = true;
        animationDead.EndActive = false;
        animationDead.ResetToBeginning();
        animationDead.framesPerSecond = 8;
        animationDead.loop = false;
        animationDead.gameObject.SetActive(true);
        animationDead.Play();
    }

	public void DamagedEffect()
	{
        // Killing running tweens first stops repeated hits from stacking; the portrait shakes 40
        // units to the left over half a second.
        profile.transform.DOKill();
        profile.transform.DOPunchPosition(new Vector3(-40, 0, 0), 0.5f);
	}

	public void UpdateSameField(int myFieldType)
	{
		var name = GameDB.fieldType.GetFieldName(fieldType);
		// The teammate's field name turns green when it matches the local player's current field.
		if (fieldType == myFieldType)
		{
			fieldName.text = string.Format("[00DD13FF]{0}[-]", name);
		}
		else
		{
			fieldName.text = name;
		}
	}

	void StartFlickering()
	{
		if (!isPlaying)
		{
			coFlickering = _flickering();

			// On an inactive entry the coroutine is created but not started and isPlaying stays
			// false, so a later call tries again.
			if (this.isActiveAndEnabled)
			{
				StartCoroutine(coFlickering);
			}
		}
	}

	public void StopFlickering()
	{
		if (isPlaying)
		{
			if (coFlickering != null)
			{
				StopCoroutine(coFlickering);
			}

			isPlaying = false;
		}

		// The colors are reset even when no flicker was running.
		profile.color = new Color(1f, 1f, 1f, 1f);
		hp.foregroundWidget.color = safeColor;
	}

	IEnumerator _flickering()
	{
		// Seconds spent in the current fade phase; restarts at each phase change.
		float tick = 0.0f;

		Phase phase = Phase.waitAtWhite;

		originColor = profile.color;

		isPlaying = true;

		while (true)
		{
			if (hp.value > 0.3f)
			{
				StopFlickering();
				yield break;
			}
			switch (phase)
			{
				case Phase.red:
					// Example: with durationRed 0.05 and 0.02 s steps, timeRed goes 0, 0.4, 0.8,
					// then 1.2 capped to 1, which switches to waitAtRed.
					float timeRed = Mathf.Min(tick / durationRed, 1.0f);
					profile.color = Color.Lerp(originColor, targetColor, timeRed);
					hp.foregroundWidget.color = Color.Lerp(new Color32(255, 0, 0, 100), Color.red, timeRed);

					if (timeRed >= 1.0f)
					{
						phase = Phase.waitAtRed;
						tick = 0.0f;
					}
					break;
				case Phase.waitAtWhite:
				case Phase.waitAtRed:
					if (phase == Phase.waitAtWhite)
					{
						// The pauses happen inside the case, and tick restarts afterwards so the
						// next fade begins from its start.
						yield return new WaitForSeconds(durationWaitAtWhite);
						phase = Phase.red;
					}
					else
					{
						yield return new WaitForSeconds(durationWaitAtRed);
						phase = Phase.original;
					}
					tick = 0.0f;

					break;

				case Phase.original:
					// While the game timer reads under 30, the fade back takes 0.3 of
					// durationOriginal, so the default 1.5 s becomes 0.45 s.
					float timeOriginal = Mathf.Min(tick / (durationOriginal * (Ingame_Panel<Ingame_Basic>.inst.GetTimer() < 30 ? 0.3f : 1.0f)), 1.0f);
					profile.color = Color.Lerp(targetColor, originColor, timeOriginal);
					hp.foregroundWidget.color = Color.Lerp(Color.red, new Color32(255, 0, 0, 100), timeOriginal);


					if (timeOriginal >= 1.0f)
					{
						phase = Phase.waitAtWhite;
						tick = 0.0f;
					}
					break;
			}

			tick += Time.deltaTime;
			// Each loop step waits for the next physics update.
			yield return new WaitForFixedUpdate();
		}
	}
}
