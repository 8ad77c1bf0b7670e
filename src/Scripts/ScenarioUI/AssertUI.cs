/*
 * Shows the tutorial warning panel. Awake caches the Health child, SetHealthAssert turns the panel
 * on and toggles that child, and Hide turns the whole panel off.
 */
using UnityEngine;

namespace ScenarioUI
{
    /// <summary>
    /// 튜토리얼 경고 효과. 체력 경고를 켜고 끈다.
    /// </summary>
    public class AssertUI : MonoBehaviour
    {
        private GameObject _healthObj;

        private void Awake()
        {
            _healthObj = AcGameObject.FindChild(gameObject, "Health");
        }

        public void SetHealthAssert(bool enable)
        {
            gameObject.SetActive(true);
            _healthObj.SetActive(enable);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
