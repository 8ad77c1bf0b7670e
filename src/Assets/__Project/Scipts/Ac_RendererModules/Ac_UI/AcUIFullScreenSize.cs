/*
 * Sizes a background to cover the screen. Awake computes design UI units per screen pixel for
 * width and height, takes the larger ratio, and sizes the sprite or texture to the screen's pixel
 * size times that ratio, so both design dimensions are covered. An object without either widget
 * instead has its y scale multiplied by the height ratio and its x scale set to 1.
 */
using UnityEngine;

/// <summary>
/// 반응형 비율 차이 해결 Script
/// </summary>
public class AcUIFullScreenSize : MonoBehaviour
{
    void Awake()
    {
        float widthRate  = (float)AcSingleton<AcUIManager>.Instance.UI_SCREEN_WIDTH / Screen.width;
        float heightRate = (float)AcSingleton<AcUIManager>.Instance.UI_SCREEN_HEIGHT / Screen.height;

        float bgRate = 1f;
        // Example: design 1280x720 on a 2560x1080 screen gives widthRate 0.5 and heightRate about
        // 0.667. The larger ratio yields 1706x720, which covers the 1280 design width.
        if ( widthRate > heightRate )
            bgRate = widthRate;
        else
            bgRate = heightRate;

        // The int casts truncate, so sizes can be one unit short.
        int widthUiSize = ( int )( Screen.width  * bgRate );
        int heightUiSize = ( int )( Screen.height * bgRate );
    
        //sprite
        UISprite uiSprite = gameObject.GetComponent< UISprite >();
        if ( uiSprite != null )
        {
            uiSprite.SetDimensions( widthUiSize, heightUiSize );
            return;
        }
        
        //texture
        UITexture uiTexture = gameObject.GetComponent< UITexture >();
        if ( uiTexture != null )
        {
            uiTexture.SetDimensions( widthUiSize, heightUiSize );
            return;
        }

        gameObject.transform.localScale = new Vector3(1f, gameObject.transform.localScale.y * heightRate, gameObject.transform.localScale.z);
    }



}
