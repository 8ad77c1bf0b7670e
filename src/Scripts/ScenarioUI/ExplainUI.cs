/*
 * Shows a tutorial speech box. Awake finds the Box widget and its Label, SetText localizes the
 * text and moves the box, and SetPivot sets which point of the box that position anchors. Show and
 * Hide toggle the whole object, while SetUIState hides only the box.
 */
using UnityEngine;

namespace ScenarioUI
{
    /// <summary>
    /// 튜토리얼 설명 말풍선. 목표 위치에 글을 보여준다.
    /// </summary>
    public class ExplainUI : MonoBehaviour
    {
        public enum UIState
        {
            Normal,
            Hide
        }

        public enum AdviceTrigger
        {
            Touch,
            Time
        }

        private UIWidget _box;
        private UILabel _label;

        private void Awake()
        {
            AcGameObject.FindComponent(gameObject, "Box", ref _box);
            AcGameObject.FindComponent(gameObject, "Label", ref _label);
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void SetText(string text, Vector2 position)
        {
            _label.text = LocalizationDB.Dynamic(text);
            // Only the box moves, in the local space of its parent, and z is always reset to 0.
            _box.transform.localPosition = new Vector3(position.x, position.y, 0);
        }

        public void SetPivot(UIWidget.Pivot pivot)
        {
            _box.pivot = pivot;
        }

        public void SetUIState(UIState state)
        {
            // Any state other than Hide, including Normal, shows the box.
            _box.gameObject.SetActive(state != UIState.Hide);
        }
    }
}
