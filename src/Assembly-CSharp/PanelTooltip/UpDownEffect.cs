/*
 * Play places the arrow at a local position and rotates it to face a direction. Update then bobs
 * it along that axis for as long as the object is active.
 */
using UnityEngine;

/// <summary>
/// 위아래(또는 좌우)로 움직이며 방향을 가리키는 화살표.
/// </summary>
public class UpDownEffect : MonoBehaviour
{
    public enum Direction
    {
        NONE,
        UP,
        DOWN,
        LEFT,
        RIGHT
    }

    private const float DISTANCE = 10f;
    private const float SPEED = 6f;

    private Vector3 _origin;
    private Vector3 _axis;

    public void Play(Vector2 position, Direction direction)
    {
        gameObject.SetActive(true);
        // The current z is kept, so only x and y come from the caller.
        _origin = new Vector3(position.x, position.y, transform.localPosition.z);
        transform.localPosition = _origin;
        switch (direction)
        {
            case Direction.UP:      _axis = Vector3.up; transform.localEulerAngles = new Vector3(0, 0, 180); break;
            case Direction.DOWN:    _axis = Vector3.down; transform.localEulerAngles = Vector3.zero; break;
            case Direction.LEFT:    _axis = new Vector3(-1f, 0f, 0f); transform.localEulerAngles = new Vector3(0, 0, -90); break;
            case Direction.RIGHT:   _axis = Vector3.right; transform.localEulerAngles = new Vector3(0, 0, 90); break;
            // NONE leaves the rotation as it was, and the zero axis holds the arrow still at its
            // origin.
            default:                _axis = Vector3.zero; break;
        }
    }

    private void Update()
    {
        // The absolute sine keeps the offset between 0 and DISTANCE on one side of the origin. It
        // repeats every pi/SPEED seconds, about 0.52 s.
        transform.localPosition = _origin + _axis * (Mathf.Abs(Mathf.Sin(Time.time * SPEED)) * DISTANCE);
    }
}
