/*
 * Provides a full-screen fade and a pair of eyelid sprites for scenario transitions. Fade tweens
 * the fade sprite's alpha to a, while the eye methods move the two lids with DOTween over duration
 * seconds.
 */
using DG.Tweening;
using UnityEngine;

namespace ScenarioUI
{
    public class FadeUI : MonoBehaviour {
        private UISprite fadeSprite;
        private UISprite eyeUpper;
        private UISprite eyeLower;

        // Use this for initialization
        private void Start() {
            fadeSprite = AcGameObject.FindComponent<UISprite>(transform, "Spr_Fade");
            eyeUpper = AcGameObject.FindComponent<UISprite>(transform, "Spr_EyeUpper");
            eyeLower = AcGameObject.FindComponent<UISprite>(transform, "Spr_EyeLower");
        }

        public void Fade(float a, float duration) {
            EffectControl.Play_Alpha(fadeSprite.gameObject, duration, a, UITweener.Style.Once);
        }

        /// <summary>
        /// Moves the lids toward each other, the upper to y -200 and the lower to y 200. EyeFadeOut
        /// moves them apart to ±350.
        /// </summary>
        public void EyeFadeIn(float duration) {
            eyeUpper.transform.DOLocalMove(new Vector3(0, -200f), duration);
            eyeLower.transform.DOLocalMove(new Vector3(0, 200, 0), duration);
        }

        public void EyeFadeOut(float duration) {
            eyeUpper.transform.DOLocalMove(new Vector3(0, 350f), duration);
            eyeLower.transform.DOLocalMove(new Vector3(0, -350, 0), duration);
        }
    }
}
