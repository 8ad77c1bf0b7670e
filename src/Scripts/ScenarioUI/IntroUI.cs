/*
 * Plays a timed intro sequence: a title turns red while three blood sprites appear one after
 * another, then the whole intro scales up and fades away. ShowDirecting_Intro resets the layout,
 * starts the door idle animation and runs Directing_Intro, which ends by calling DisappearIntro.
 * isDoingDirection is true while the sequence runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace ScenarioUI
{
    public class IntroUI : MonoBehaviour
    {
        public bool isDoingDirection; //인트로 연출 유무
        /// <summary>
        /// Seconds DisappearIntro spends scaling to 1.2 and fading from 1 to 0.
        /// </summary>
        private float disappearTime = 1.5f;

        //Intro Popup
        private GameObject objIntro; //인트로 연출 Object
        private GameObject objIntro_Blood;
        private UISprite sprIntro_Blood_1;
        private UISprite sprIntro_Blood_2;
        private UISprite sprIntro_Blood_3;
        private GameObject objIntroText;
        private UILabel lbIntro_Title;

        private void Awake()
        {
            objIntro = gameObject;
            objIntro_Blood = transform.Find("Obj_Intro_Blood").gameObject;
            sprIntro_Blood_1 = transform.Find("Obj_Intro_Blood/Spr_Intro_Blood_1").GetComponent<UISprite>();
            sprIntro_Blood_2 = transform.Find("Obj_Intro_Blood/Spr_Intro_Blood_2").GetComponent<UISprite>();
            sprIntro_Blood_3 = transform.Find("Obj_Intro_Blood/Spr_Intro_Blood_3").GetComponent<UISprite>();

            objIntroText = transform.Find("Obj_Intro_Text").gameObject;
            lbIntro_Title = transform.Find("Obj_Intro_Text/Label_Intro_Title").GetComponent<UILabel>();
            // The intro starts hidden until ShowDirecting_Intro sets the alpha back to 1.
            SetIntroAlpha(0f);
        }

        public void SetIntroAlpha(float _alpha)
        {
            objIntro.GetComponent<UIWidget>().alpha = _alpha;
        }

        #region DIRECTING INTRO
        public void ShowDirecting_Intro()
        {
            isDoingDirection = true;
            DoorAnimationManager.inst.PlayIdle();
            InitDirecting_Intro();
            StartCoroutine(Directing_Intro());
        }
        /// <summary>
        /// Puts the sequence back at its start so it can be replayed: the title turns white, each
        /// blood sprite gets fixed layout values and alpha, the root is shown, and the text and
        /// blood groups are hidden.
        /// </summary>
        void InitDirecting_Intro() //인트로 연출 초기화
        {
            lbIntro_Title.GetComponent<UILabel>().color = Color.white;
            EffectControl.Init_Obj_Before_Play(sprIntro_Blood_1.gameObject, new Vector2(-164f, 92f), Vector2.one, 131, 94);
            EffectControl.Init_Obj_Before_Play(sprIntro_Blood_2.gameObject, new Vector2(34f, 70f), Vector2.one, 132, 90);
            EffectControl.Init_Obj_Before_Play(sprIntro_Blood_3.gameObject, new Vector2(-61f, -26f), Vector2.one, 147, 64);

            SetIntroAlpha(1f);
            sprIntro_Blood_1.alpha = 0.6f;
            sprIntro_Blood_2.alpha = 0.6f;
            sprIntro_Blood_3.alpha = 0.7f;

            objIntro.SetActive(true);
            objIntroText.SetActive(false);
            objIntro_Blood.SetActive(false);
        }

        /// <summary>
        /// The title text goes to DoorAnimationManager, not to lbIntro_Title.
        /// </summary>
        public void SetIntroTitle(string text)
        {
            DoorAnimationManager.inst.ChangeLabel(LocalizationDB.Dynamic(text));
        }

        /// <summary>
        /// Timeline: the text shows at 0 s, the title colour tween and sprite 2 start at 0.5 s,
        /// sprite 3 at 0.9 s and sprite 1 at 1.1 s. A 5-second hold follows, so DisappearIntro is
        /// called about 6.1 s after the start.
        /// </summary>
        private IEnumerator Directing_Intro()
        {
            objIntroText.SetActive(true);

            yield return new WaitForSeconds(0.5f);

            EffectControl.Play_Color(lbIntro_Title.gameObject, 1, new Color(236.0f / 255.0f, 65.0f / 255.0f, 46.0f / 255.0f), UITweener.Style.Once);
            objIntro_Blood.SetActive(true);
            sprIntro_Blood_2.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.4f);
            sprIntro_Blood_3.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            sprIntro_Blood_1.gameObject.SetActive(true);

            yield return new WaitForSeconds(5f); //대기 시간

            isDoingDirection = false;
            DisappearIntro();
        }

        /// <summary>
        /// Can also be called directly. It clears isDoingDirection and tells DoorAnimationManager
        /// to play its end animation.
        /// </summary>
        public void DisappearIntro()
        {
            objIntro.transform.DOScale(1.2f, disappearTime);
            EffectControl.Play_Alpha_From_To(objIntro, disappearTime, 1f, 0, UITweener.Style.Once);
            isDoingDirection = false;
            DoorAnimationManager.inst.PlayEnd();
        }

        #endregion
    }

}
