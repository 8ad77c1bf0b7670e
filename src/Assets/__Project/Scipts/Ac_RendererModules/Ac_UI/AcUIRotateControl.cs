/*
 * Spins the object about its local Z axis every frame, by +_rotateSpeed degrees when _isLeftRotate
 * is set and by -_rotateSpeed otherwise. The step is per frame, so the visible speed follows the
 * frame rate.
 */
using UnityEngine;

/// <summary>
/// 회전 이미지 중앙 기준 제어 Script
/// </summary>
public class AcUIRotateControl : MonoBehaviour
{
    [ SerializeField ] private float _rotateSpeed = 5f;
    [ SerializeField ] private bool  _isLeftRotate;

    private void Update()
    {
        if( _isLeftRotate )
            transform.Rotate( Vector3.forward, _rotateSpeed );
        else
            transform.Rotate( Vector3.forward, -_rotateSpeed );
    }

    public void SetLeftRotate(bool isLeftRotate)
    {
        _isLeftRotate = isLeftRotate;
    }
}
