/*
 * Start-up step that plays logo animations in sequence. _Excute hides every child under Logos,
 * shows the background and builds a list of logos with colour, scale and display time. A second
 * title is added only on Simplified Chinese systems, and a rating logo only when the supported
 * language maps to Korean. ShowLogo then shows each logo in turn and calls End after the last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AcUIS_Step_Logo : AcUIS_StepBase
{
    #region S : 로고 보여주기 추가 처리
    /// <summary>
    /// Logo currently shown; hidden before the next one is activated.
    /// </summary>
    GameObject _prevGo;
    UISprite _sprBG; // 흰색 백그라운드는 없으며, Logo_Title 의 Animation Event로 처리된다. so 색 조정 가능.

    /// <summary>
    /// Display settings for one logo: child name, background colour, scale and seconds on screen.
    /// </summary>
    private struct LogoInfo
    {
        /// <summary>
        /// 로고 정보. 디자이너에게 받은 로고를 구현합니다.
        /// </summary>
        /// <param name="paramName">로고 명칭 로고</param>
        /// <param name="paramColor">BG 색상</param>
        /// <param name="paramScale">이미지 크기</param>
        /// <param name="paramShowTime">보여지는 시간</param>
        public LogoInfo(string paramName, Color paramColor, Vector3 paramScale, float paramShowTime)
        {
            logoName = paramName;
            color = paramColor;
            scale = paramScale;
            showTime = paramShowTime;
        }

        public string logoName;
        public Color color;
        public Vector3 scale;
        public float showTime;
    }

    /// <summary>
    /// Entry order here is the order in which ShowLogo displays the logos.
    /// </summary>
    private List<LogoInfo> _LogoList = new List<LogoInfo> { };

    protected override void _Excute()
    {
        // 1 : 모든 로고 끄기
        GameObject parenLogo = AcGameObject.FindChild(gameObject, "Logos");
        AcGameObject.FindComponent(gameObject, "BlackBG", ref _sprBG);
        for (int i = 0; i < parenLogo.transform.childCount; i++)
        {
            parenLogo.transform.GetChild(i).gameObject.SetActive(false);
        }
        _sprBG.gameObject.SetActive(true);

        // 2 : 로고 추가. 출력 순서를 정의해주자.
        _LogoList.Add(new LogoInfo("AlviviaTitle", Color.black, new Vector3(1, 1, 1), 3.5f));

        if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            _LogoList.Add(new LogoInfo("WelnoniaTitle", Color.black, new Vector3(1, 1, 1), 2.5f));
        }

        switch (SupportLanguageExtension.FromSystemLanguage()) {
            case SupportLanguage.Korean:
                _LogoList.Add(new LogoInfo("GameRating", Color.black, new Vector3(1, 1, 1), 2.5f));
                break;
        }

        // 3 : 로고 출력
        StartCoroutine(ShowLogo());
    }

    IEnumerator ShowLogo()
    {
        Animator anil = null;
        for (int i = 0; i < _LogoList.Count; ++i)
        {
            LogoInfo info = _LogoList[i];
            if (_prevGo != null)
            {
                _prevGo.SetActive(false);
                _prevGo = null;
            }

            // A logo whose child is not found is skipped with no wait, so the step can end sooner
            // than the listed times add up to.
            _prevGo = AcGameObject.FindChild(gameObject, info.logoName);
            if (_prevGo != null)
            {
                _prevGo.transform.localScale = info.scale;

                anil = _prevGo.GetComponent<Animator>();
                _prevGo.SetActive(true);
                if (anil != null) { anil.Play("LogoTitle"); }
                if (_sprBG != null) { _sprBG.color = info.color; }

                // Waits the logo's display time, then resets the background to black for the next
                // one.
                yield return new WaitForSeconds(info.showTime);
                anil = null;
                if (_sprBG != null) { _sprBG.color = Color.black; };
            }
        }
        // The last logo is still active when End is called; only the earlier ones are hidden.
        End();
    }
    #endregion E : 로고 보여주기 추가 처리
}
