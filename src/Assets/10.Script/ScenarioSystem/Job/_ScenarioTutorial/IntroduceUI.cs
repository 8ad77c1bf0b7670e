using UnityEngine;

/// <summary>
/// 튜토리얼 소개 화면. type 이름의 자식 화면을 보여주고 target 을 제목에 쓴다. 누르면 끝난다.
/// </summary>
public class IntroduceUI : MonoBehaviour
{
    public bool Finished { get; private set; }

    private void Awake()
    {
        AcUIButton.EventClick(gameObject, () => Finished = true, AcE_SOUND_FX_TYPE.UI_BTN);
    }

    public void ShowType(string type, string target)
    {
        Finished = false;
        gameObject.SetActive(true);
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).gameObject.SetActive(transform.GetChild(i).name == type);
        AcSingleton<AcUIManager>.Instance.SetUILabel(AcGameObject.FindChild(gameObject, type), "Label_Target", target);
    }
}
