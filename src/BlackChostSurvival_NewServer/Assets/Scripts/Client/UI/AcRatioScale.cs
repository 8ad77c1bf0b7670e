/*
 * On enable, stretches this object so a 1280x720 layout fits the screen's aspect ratio, scaling
 * only one axis.
 */
using UnityEngine;

public class AcRatioScale : MonoBehaviour
{
    int width = 1280;
    int height = 720;

    void OnEnable()
    {
        float targetRatio      =  ((float)width / (float)height);
        float currentRatio     =  (float)Screen.width / (float)Screen.height;
        float currentSize = targetRatio / currentRatio;

        // A screen of 2560x1080 gives 0.75 here, so x is scaled by about 1.33. A screen of
        // 1024x768 gives 1.33, so y is scaled by 1.33.
        if(currentSize < 1)
        {
            float targetScale =  currentRatio / targetRatio;
            this.gameObject.transform.localScale = new Vector3(targetScale, 1);
        }
        else
        {
            float targetScale =   currentSize / 1.0f;
            this.gameObject.transform.localScale = new Vector3(1, targetScale);
        }

    }
}
