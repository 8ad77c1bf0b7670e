/*
 * Wraps one effect prefab that is instantiated as an inactive child of a given object, and starts,
 * stops or hides its particle system and animator. Init loads the prefab by formatting path with a
 * skill id, keeps its transform in t, and looks for a child named "Effect" to fill ps and anim.
 * Subclasses may override path or fill these fields themselves. Play, Stop and ForceStop return
 * early when t is null, so a failed load turns them into no-ops.
 */
using BlackSurvival.Model;
using UnityEngine;

public class FieldEffectObject
{
	protected virtual string path => string.Empty;

	protected const string START_EFFECT = "start";

	protected const string STOP_EFFECT = "end";

	protected Transform t;

	protected ParticleSystem ps;

	protected Animator anim;

	protected AcE_SOUND_FX_TYPE soundFXType;

	protected Skill soundEffectSkillId;

	public FieldEffectObject(GameObject gameObject, MonsterDebuffResult.MonsterDebuff index)
	{
	}

	public FieldEffectObject(GameObject gameObject, int skillId)
	{
		Init(gameObject, skillId);
	}

	/// <summary>
	/// Runs inside the base constructor, so an overridden path is already used but fields set in a
	/// derived constructor body are not yet set. With path "fieldStatus_{0}" and skill id 13502 the
	/// prefab name is "fieldStatus_13502".
	/// </summary>
	protected virtual void Init(GameObject gameObject, int skillId)
	{
		soundFXType = AcE_SOUND_FX_TYPE.NONE;
		GameObject effectObject = NGUITools.AddChild(gameObject, AcSingleton<AcResourceManager>.Instance.LoadPrefab(string.Format(path, skillId)));
		if (effectObject == null)
		{
			t = null;
			return;
		}
		// The effect stays hidden until Play activates it.
		effectObject.SetActive(value: false);
		t = effectObject.transform;
		Transform transform = AcGameObject.FindComponent<Transform>(t, "Effect");
		// Without an "Effect" child both ps and anim stay null, and Play then only activates the
		// object and plays the sound.
		if (transform == null)
		{
			ps = null;
			anim = null;
		}
		else
		{
			ps = transform.GetComponent<ParticleSystem>();
			anim = transform.GetComponent<Animator>();
		}
	}

	protected virtual void PlaySound()
	{
		if (soundFXType != 0 && AcSingleton<AcSoundManager>.Instance != null)
		{
			AcSingleton<AcSoundManager>.Instance.PlayFx(soundFXType);
		}
	}

	public virtual void Play()
	{
		if (t == null)
		{
			return;
		}
		if (!GetActiveEffect())
		{
			t.gameObject.SetActive(value: true);
		}
		if (ps != null)
		{
			// Stopping a running system first makes a repeated Play restart the particles from the
			// beginning.
			if (ps.isPlaying)
			{
				ps.Stop();
			}
			ps.Play();
		}
		if (anim != null)
		{
			anim.Play("start");
		}
		PlaySound();
	}

	public virtual void Stop()
	{
		if (t == null || !GetActiveEffect())
		{
			return;
		}
		if (ps != null)
		{
			ps.Stop();
		}
		if (anim != null)
		{
			anim.Play("end");
		}
		// The sound on stop depends on soundEffectSkillId, so an effect that only has soundFXType
		// makes no sound when stopped. Stop leaves the object active; only ForceStop hides it.
		if (soundEffectSkillId != Skill.NONE)
		{
			PlaySound();
		}
	}

	public virtual void ForceStop()
	{
		if (t == null || !GetActiveEffect())
		{
			return;
		}
		if (ps != null)
		{
			ps.Clear();
		}
		t.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Reads t without a null check; Play, Stop and ForceStop test t before calling it.
	/// </summary>
	public virtual bool GetActiveEffect()
	{
		return t.gameObject.activeSelf;
	}
}
