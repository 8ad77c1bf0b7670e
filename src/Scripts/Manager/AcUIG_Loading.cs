using UnityEngine;

/// <summary>
/// 로딩 중 표시. 보여준 뒤 timeOut 초가 지나면 스스로 닫는다.
/// </summary>
public class AcUIG_Loading : AcUIGlobal
{
    private float _hideTime;

    public bool p_isLoading { get { return gameObject.activeSelf; } }

    public void Show(bool active = true, float timeOut = 10f)
    {
        _hideTime = Time.time + timeOut;
        gameObject.SetActive(active);
    }

    private void Update()
    {
        if (Time.time >= _hideTime)
            gameObject.SetActive(false);
    }
}
