using UnityEngine;

namespace ScenarioUI
{
    /// <summary>
    /// 튜토리얼 조언 말풍선. 목표 옆에 글을 띄우고, 눌리거나(Touch) 시간이 지나면(Time) 끝난다.
    /// </summary>
    public class AdviceUI : MonoBehaviour
    {
        private UIWidget _box;
        private UILabel _label;
        private ExplainUI.AdviceTrigger _trigger;
        private float _endTime;

        public bool Finished { get; private set; }

        private void Awake()
        {
            AcGameObject.FindComponent(gameObject, "Box", ref _box);
            AcGameObject.FindComponent(gameObject, "Label", ref _label);
            AcUIButton.EventClick(gameObject, () => { if (_trigger == ExplainUI.AdviceTrigger.Touch) Finished = true; }, AcE_SOUND_FX_TYPE.NONE);
        }

        private void Update()
        {
            if (_trigger == ExplainUI.AdviceTrigger.Time && Time.time >= _endTime)
                Finished = true;
        }

        /// <summary>
        /// seconds 는 Time 으로 끝날 때 보여주는 시간, offset 은 목표에서 떨어진 세로 거리.
        /// </summary>
        public void SetAdviceUI(string text, Vector2 target, float seconds, UIWidget.Pivot pivot, ExplainUI.AdviceTrigger trigger, float offset)
        {
            Finished = false;
            _trigger = trigger;
            _endTime = Time.time + seconds;
            _label.text = LocalizationDB.Dynamic(text);
            _box.pivot = pivot;
            _box.transform.localPosition = new Vector3(target.x, target.y + offset, 0);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
