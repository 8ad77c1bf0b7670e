/*
 * Provides a fog overlay whose colour and opacity are tweened separately: FogColor tints the fog
 * sprite, and FogAlpha fades the whole panel.
 */
using UnityEngine;

namespace ScenarioUI
{
    public class FogUI : MonoBehaviour {       
        private UIPanel fogPanel;
        private UISprite fogSprite;

        
        // Use this for initialization
        private void Start() {
            fogPanel = GetComponent<UIPanel>();
            fogSprite = AcGameObject.FindComponent<UISprite>(transform, "Spr_Fog");
        }

        /// <summary>
        /// The references are set in Start, so this returns null if called earlier.
        /// </summary>
        public UISprite GetFog() {
            return fogSprite;
        }

        public void FogColor(Color color, float duration) {
            EffectControl.Play_Color(fogSprite.gameObject, duration, color, UITweener.Style.Once);
        }

        public void FogAlpha(float a, float duration) {
            EffectControl.Play_Alpha(fogPanel.gameObject, duration, a, UITweener.Style.Once);
        }
    }
}
