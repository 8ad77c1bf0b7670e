using UnityEngine;

/*
 * 검증 UI, 재접속대기 UI, 결과화면이동대기 UI 중... 
 * 최대 대기 시간을 나타내기 위해 특정 시간 이상 초과되면 표기를 멈춰야 한다.
 */ 

public class IngameReconnectUIControl : MonoBehaviour
{
    public UILabel progressTimeLabel;

    private float progressTime;

    public void setStartTime(int startTime)
    {
        progressTime = (float)startTime;
    }


    void Update() {
        progressTime = progressTime - Time.deltaTime;

        if (progressTime < 0.0f) {
            return;
        }
        
        string progressTimeText = ((int)Mathf.Floor(progressTime)).ToString();

        if (progressTimeLabel != null)
        {
            progressTimeLabel.text = progressTimeText;
        }
    }
}
