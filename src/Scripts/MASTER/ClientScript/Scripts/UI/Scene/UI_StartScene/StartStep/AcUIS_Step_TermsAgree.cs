/// <summary>
/// 이용약관, 개인정보 보호정책 동의 단계. 두 약관에 모두 동의하면 다음 단계로 넘어간다.
/// </summary>
public class AcUIS_Step_TermsAgree : AcUIS_StepBase
{
    protected override void _Excute()
    {
        SetStateUI("Doing terms agreement");
        _scene.p_accessTerms.Show(End);
    }
}
