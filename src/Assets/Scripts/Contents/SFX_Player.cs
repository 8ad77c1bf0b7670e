/*
 * Forwards a sound effect type or a lobby BGM type to the shared sound manager singleton.
 */
using UnityEngine;

public class SFX_Player : MonoBehaviour {
	public void sfx_play(AcE_SOUND_FX_TYPE sfxType)
	{
		AcSingleton<AcSoundManager>.Instance.PlayFx(sfxType);
	}

	public void bgm_play(AcE_LOBBY_BGM_TYPE bgmType)
	{
		AcSingleton<AcSoundManager>.Instance.PlayBgm(bgmType);
	}
}
