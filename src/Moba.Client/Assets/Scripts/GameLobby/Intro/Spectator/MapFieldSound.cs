/*
 * Plays a one-second field sound marker (gun, noisy or scream) over a map area, together with its
 * sound effect. _Awake instantiates the three marker prefabs as children, scales them by 120 and
 * hides them. It must run before Play or Reset, which use the Animator references it stores. Play
 * shows one marker at a time, because Reset first hides all three and stops pending hide timers.
 */
using BlackSurvival.Model.Spectator;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapFieldSound : MonoBehaviour
{
    public GameObject screamP;
    public GameObject noisyP;
    public GameObject gunP;

    private Animator scream;
    private Animator noisy;
    private Animator gun;

    public void _Awake()
    {
        var screamObj = NGUITools.AddChild(gameObject, screamP);
        var noisyObj = NGUITools.AddChild(gameObject, noisyP);
        var gunObj = NGUITools.AddChild(gameObject, gunP);

        screamObj.transform.localScale = Vector2.one * 120f;
        noisyObj.transform.localScale = Vector2.one * 120f;
        gunObj.transform.localScale = Vector2.one * 120f;

        scream = screamObj.GetComponent<Animator>();
        noisy = noisyObj.GetComponent<Animator>();
        gun = gunObj.GetComponent<Animator>();
        Reset();
    }

    public void Play(FieldSoundType type)
    {
        // StartCoroutine needs an active object, so an inactive marker skips both the animation
        // and the sound.
        if (gameObject.activeInHierarchy)
        {
            Reset();
            switch (type)
            {
                case FieldSoundType.GUN:
                    gun.gameObject.SetActive(true);
                    gun.Play("Situation");
                    StartCoroutine(WaitSeconds(gun));
                    break;
                case FieldSoundType.NOISY:
                    noisy.gameObject.SetActive(true);
                    noisy.Play("Situation");
                    StartCoroutine(WaitSeconds(noisy));
                    break;
                case FieldSoundType.SCREAM:
                    scream.gameObject.SetActive(true);
                    scream.Play("Situation");
                    StartCoroutine(WaitSeconds(scream));
                    break;
            }

            if (AcSingleton<AcSoundManager>.Instance != null)
            {
                AcSingleton<AcSoundManager>.Instance.PlayFx(type.GetSoundFXType());
            }
        }
    }

    private IEnumerator WaitSeconds(Animator target)
    {
        yield return new WaitForSeconds(1f);
        target.gameObject.SetActive(false);
    }

    public void Reset()
    {
        // Stopping the coroutines first keeps an earlier timer from hiding the marker that Play is
        // about to show.
        StopAllCoroutines();

        scream.gameObject.SetActive(false);
        gun.gameObject.SetActive(false);
        noisy.gameObject.SetActive(false);
    }
}
