/*
 * Shows up to three question choices, each tied to a clue type, and acts on the one the player
 * picks. SetupClueQuestion fills one slot's label and the matching entry of the parallel Clues
 * array by zero-based index. A click arrives through SelectQuestion as a one-based option number,
 * which ExcuteSelect maps back to the same slot. Only a passcode clue triggers an action, and the
 * panel closes after any pick.
 */
using UnityEngine;

    public class Ingame_Choices : Ingame_Panel<Ingame_Choices>
    {
        /// <summary>
        /// Wraps one choice button: the root object to show or hide, and its Label_Name label,
        /// which must exist under the target.
        /// </summary>
        public struct ScenarioSelectBtn
        {
            GameObject Parent;
            UILabel Text;

            public ScenarioSelectBtn(Transform _Target)
            {
                Parent = _Target.gameObject;
                Text = _Target.transform.Find("Label_Name").GetComponent<UILabel>();
            }

            public ScenarioSelectBtn(GameObject _Target)
            {
                Parent = _Target;
                Text = _Target.transform.Find("Label_Name").GetComponent<UILabel>();
            }

            //셀렉트 보여줌
            public void SetActive(bool _flag)
            {
                Parent.SetActive(_flag);
            }

            //셀렉트 문구, 텍스트 On/Off
            public void SetTextMsg(string _szText)
            {
                // An empty string hides the button, and any other text reactivates it only when it
                // is inactive; the label is written in both cases.
                if (_szText == "")
                {
                    SetActive(false);
                }
                else if (Parent.activeSelf == false)
                {
                    SetActive(true);
                }
                Text.text = _szText;
            }
        }

        private ScenarioSelectBtn[] arrSelecBtn;
        private GameObject objSelect;
        private ClueType[] Clues;

        protected override void _Awake()
        {
            Clues = new ClueType[3];
            arrSelecBtn = new ScenarioSelectBtn[3];
            arrSelecBtn[0] = new ScenarioSelectBtn(transform.Find("Select_01"));
            arrSelecBtn[1] = new ScenarioSelectBtn(transform.Find("Select_02"));
            arrSelecBtn[2] = new ScenarioSelectBtn(transform.Find("Select_03"));
        }

        //힌트 관련 질문 셋업. (3번 중 하나만 설정..)
        public void SetupClueQuestion(int _Select, string _Question = "", ClueType _Clue = ClueType.NONE)
        {
            AcLogger.Log($"CLUE SETUP {_Select} :: {_Question} || {_Clue}");
            arrSelecBtn[_Select].SetTextMsg(_Question);
            Clues[_Select] = _Clue;
        }

        //셀렉트 작동
        public void SelectQuestion(ButtonProperty property)
        {
            ExcuteSelect(property.optionNumber);
        }

        public void ExcuteSelect(int _nSelect)
        {
            AcLogger.Log("ExcuteSelect::" + _nSelect);
            // Option numbers start at 1, so option 1 reads Clues[0], the slot filled by
            // SetupClueQuestion(0, ...).
            switch (Clues[_nSelect - 1])
            {
                case ClueType.PASSCODE:
                    AcLogger.Log("USE PASSCODE");
                    if (Ingame_Socket.Instance != null)
                    {
                        // Passcode entry opens only when a socket session exists and the game is
                        // not already in passcode mode.
                        if (AcSingleton<AcGameManager>.Instance.p_modeStatus != AcE_GAME_MODE.PASSCODE)
                        {
                            Ingame_Socket.Instance.ShowPassCodeEnter();
                        }
                    }
                    break;
                case ClueType.NONE:
                    AcLogger.Log("NOTHING HAPPEN");
                    break;
            }

            close();
        }
    }
