/*
 * Drives one spectated player's visual effects. It creates a lantern from a prefab on first use,
 * plays an experience effect, and shows a trap-attack object for a timed moment. When the
 * component is destroyed, it frees the render textures of the Cubism mask controllers under that
 * object.
 */
using UnityEngine;
using System.Collections;
using System;
using Live2D.Cubism.Rendering.Masking;
using System.Collections.Generic;

public class SpectatePlayerEffect : MonoBehaviour
{
    public GameObject lanternRoot;
    public ExpEffect expEffect;

    LanternFX_PlayControl lantern;

    public GameObject Attack_Trap;

    public SpectatorFieldEffect fieldEffect;

    void Awake()
    {

    }

    private void OnDestroy()
    {
        // Releases each mask controller's render texture so it is not left behind after this
        // object is destroyed.
        CubismMaskController[] MaskControllers = Attack_Trap.GetComponentsInChildren<CubismMaskController>();
        if (MaskControllers == null)
            return;

        foreach (var cubismMaskController in MaskControllers)
        {
            cubismMaskController.MaskTexture.DeleteRenderTexture();
        }
    }

    public void Reset()
    {
        InitLantern();
        expEffect.Stop();
        Attack_Trap.SetActive(false);
    }

    public void InitLantern()
    {
        GameObject obj = null;
        // The lantern prefab is instantiated under lanternRoot only once; later calls only stop
        // the existing lantern.
        if (lantern == null)
        {
            obj = AcSingleton<AcResourceManager>.Instance.LoadPrefab("Basic_Lantern");
            var numObj = NGUITools.AddChild(this.lanternRoot, obj);
            this.lantern = numObj.GetComponent<LanternFX_PlayControl>();
        }

        StopLantern();
    }

    public void StopLantern()
    {
        if (this.lantern != null)
        {
            lantern.Stop();
        }
    }

    /// <summary>
    /// Does nothing until InitLantern has created the lantern; stopping first restarts playback
    /// from a clean state.
    /// </summary>
    public void PlayLantern(float lanternTimeScale, Action callback, bool trap)
    {
        if (this.lantern != null)
        {
            lantern.Stop();
            lantern.Play_Spectator(lanternTimeScale, callback, trap);
        }
    }

    public void PlayeExp()
    {
        expEffect.Play();
    }

    public void OnStartTrapEffect()
    {
        StartCoroutine(ShowTrapEffect());
    }

    /// <summary>
    /// The trap object is visible for about 1.2 seconds: the search-trap sound plays at 1.0 s and
    /// the object hides at 1.2 s, measured in scaled time.
    /// </summary>
    IEnumerator ShowTrapEffect()
    {
        Attack_Trap.SetActive(true);
        yield return new WaitForSeconds(0.8f);

        yield return new WaitForSeconds(0.2f);
        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.SEARCH_TRAP);

        yield return new WaitForSeconds(0.2f);
        Attack_Trap.SetActive(false);
    }
}
