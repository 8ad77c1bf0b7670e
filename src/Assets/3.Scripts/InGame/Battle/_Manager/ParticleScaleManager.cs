/*
 * Links each weapon type to a particle effect set in the inspector and plays that effect together
 * with the weapon's sound. Awake fills the lookup table, Play plays the sound and then the effect
 * for one weapon type, and Stop halts every effect. Until Awake has run the table is null, so Play
 * and Stop return at once without sound or particles.
 */
using System.Collections.Generic;
using BlackSurvival.Model;

using UnityEngine;

public class ParticleScaleManager : MonoBehaviour
{
	public ParticleSystem	eff_gun;
	public ParticleSystem	eff_bow;
	public ParticleSystem	eff_hand;
	public ParticleSystem	eff_blunt;
	public ParticleSystem	eff_cut;
	public ParticleSystem	eff_throw;
	public ParticleSystem	eff_stab;


	/// <summary>
	/// Built once in Awake with seven distinct keys; Dictionary.Add would throw if two entries ever
	/// shared a weapon type.
	/// </summary>
	Dictionary<AcE_WEAPON_TYPE, ParticleSystem> particleList;

	void Destroy()
	{
		if (particleList != null && particleList.Count > 0)
		{
			foreach(var eff in particleList.Values)
			{
				eff.Clear();
			}
		}
	}

	void Awake () {
		particleList = new Dictionary<AcE_WEAPON_TYPE, ParticleSystem>();
		// PUNCH maps to eff_hand and BLADE to eff_cut, so the field names do not match the enum
		// names one to one.
		particleList.Add(AcE_WEAPON_TYPE.GUN, eff_gun);
		particleList.Add(AcE_WEAPON_TYPE.BOW, 	eff_bow);
		particleList.Add(AcE_WEAPON_TYPE.PUNCH,eff_hand);
		particleList.Add(AcE_WEAPON_TYPE.BLUNT,eff_blunt);
		particleList.Add(AcE_WEAPON_TYPE.BLADE,eff_cut);
		particleList.Add(AcE_WEAPON_TYPE.THROW,eff_throw);
		particleList.Add(AcE_WEAPON_TYPE.STAB,eff_stab);
	}

	public void Play (AcE_WEAPON_TYPE type, bool useSilencer)
	{
		if(particleList == null) return;
		
		// The sound plays before the key check, so a weapon type with no particle entry still
		// plays its sound.
		AcSingleton<AcSoundManager>.Instance.PlayFx(type.GetSoundFXType(useSilencer));
		if (particleList != null && particleList.ContainsKey(type))
		{
			particleList[type].Play();
		}
	}

    public void Stop()
	{
		if(particleList == null) return;

		// Stops every registered effect, not only the one last played.
		foreach(var ps in particleList.Values)
		{
			ps.Stop();
		}
	}
}
