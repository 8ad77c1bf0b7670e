using UnityEngine;

/// <summary>
/// 이용약관, 개인정보 보호정책 동의 단계. 두 약관에 모두 동의할 때까지 약관을 보여주고, 동의는 기기에 기억한다.
/// </summary>
public class AcUIS_Step_TermsAgree : AcUIS_StepBase
{
    private const string TERMS_AGREE_KEY = "TermsAgree";

    protected override void _Excute()
    {
        SetStateUI("Doing terms agreement");
        if (PlayerPrefs.HasKey(TERMS_AGREE_KEY))
        {
            End();
            return;
        }

        _scene.p_accessTerms.Show(() =>
        {
            PlayerPrefs.SetString(TERMS_AGREE_KEY, "Y");
            End();
        });
    }
}
