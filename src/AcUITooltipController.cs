/*
 * Hides the tooltip object as soon as the left mouse button is released anywhere.
 */
using UnityEngine;

public class AcUITooltipController : MonoBehaviour
{
    #region unity function
    private void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            gameObject.SetActive(false);
        }
    }
    private void OnDisable()
    {
        gameObject.SetActive(false);
    }
    #endregion
}
