/*
 * Shows up to three choice buttons and records which one was picked. A caller fills the labels
 * with SetText, then Show(count) lays out and enables count buttons and fades the panel in.
 * Select1 to Select3 store 1 to 3 in result and fade the panel out. result stays 0 from Show until
 * a choice is made, so a caller can read it to detect the pick.
 */
using UnityEngine;

namespace ScenarioUI
{
    public class ChoiceUI : MonoBehaviour {
        private UIWidget select1;
        private UIWidget select2;
        private UIWidget select3;
        private UILabel selectLabel1;
        private UILabel selectLabel2;
        private UILabel selectLabel3;

        /// <summary>
        /// 0 means no choice since the last Show, and 1 to 3 name the button chosen. Close leaves
        /// it unchanged.
        /// </summary>
        [HideInInspector] public int result;

        private void Awake() {
            select1 = AcGameObject.FindComponent<UIWidget>(transform, "Select_01");
            select2 = AcGameObject.FindComponent<UIWidget>(transform, "Select_02");
            select3 = AcGameObject.FindComponent<UIWidget>(transform, "Select_03");
            selectLabel1 = AcGameObject.FindComponent<UILabel>(transform, "Select_01/Label_Name");
            selectLabel2 = AcGameObject.FindComponent<UILabel>(transform, "Select_02/Label_Name");
            selectLabel3 = AcGameObject.FindComponent<UILabel>(transform, "Select_03/Label_Name");
        }

        /// <summary>
        /// index is zero-based, from 0 to 2, and any other index is ignored. The text goes through
        /// LocalizationDB.Dynamic before it is displayed.
        /// </summary>
        public void SetText(string text, int index) {
            switch (index) {
                case 0:
                    selectLabel1.text = LocalizationDB.Dynamic(text);
                    break;

                case 1:
                    selectLabel2.text = LocalizationDB.Dynamic(text);
                    break;

                case 2:
                    selectLabel3.text = LocalizationDB.Dynamic(text);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Buttons sit 120 units apart, centred on y = -140: one button at -140, two at -80 and
        /// -200, three at -20, -140 and -260. A count other than 1 to 3 resets result and returns
        /// without changing visibility or fading in.
        /// </summary>
        public void Show(int count) {
            result = 0;

            switch (count) {
                case 1:
                    select1.enabled = true;
                    select1.transform.localPosition = new Vector3(0, -140, 0);
                    select2.enabled = false;
                    select3.enabled = false;
                    break;

                case 2:
                    select1.enabled = true;
                    select1.transform.localPosition = new Vector3(0, -80, 0);
                    select2.enabled = true;
                    select2.transform.localPosition = new Vector3(0, -200, 0);
                    select3.enabled = false;
                    break;

                case 3:
                    select1.enabled = true;
                    select1.transform.localPosition = new Vector3(0, -20, 0);
                    select2.enabled = true;
                    select2.transform.localPosition = new Vector3(0, -140, 0);
                    select3.enabled = true;
                    select3.transform.localPosition = new Vector3(0, -260, 0);
                    break;

                default:
                    return;
            }
            EffectControl.Play_Alpha(gameObject, 0.5f, 1f, UITweener.Style.Once);
        }

        public void Close() {
            EffectControl.Play_Alpha(gameObject, 0.5f, 0f, UITweener.Style.Once);
        }

        public void Select1() {
            result = 1;
            Close();
        }

        public void Select2() {
            result = 2;
            Close();
        }

        public void Select3() {
            result = 3;
            Close();
        }
    }
}
