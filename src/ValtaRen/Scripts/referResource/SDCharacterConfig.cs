/*
 * Scene-wide tuning values for SD characters, read through its single instance by the animation,
 * talk and direction code. Each RANDOM_ property and each Activated flag draws a fresh random
 * value on every read, so reading one twice can give different answers.
 */
using UnityEngine;

public class SDCharacterConfig : MonoBehaviourInstance<SDCharacterConfig>
{
    public float INTERACTING_SECONDS_RANGE_MIN = 4;
    public float INTERACTING_SECONDS_RANGE_MAX = 20;
    public float MOVE_SECONDS_RANGE_MIN = 2;
    public float MOVE_SECONDS_RANGE_MAX = 10;
    public float X_POSITION_MOVE_SPEED_MIN = 0.8f;
    public float X_POSITION_MOVE_SPEED_MAX = 2.0f;
    public float Y_POSITION_MOVE_SPEED_MIN = 0.8f;
    public float Y_POSITION_MOVE_SPEED_MAX = 2.0f;
    public float XY_ANIMATOR_SPEED_SCALE_X = 0.8f;
    public float XY_ANIMATOR_SPEED_SCALE_Y = 0.2f;
    public float X_ANIMATOR_SPEED_SCALE = 1.4f;
    public float Y_ANIMATOR_SPEED_SCALE = 1.0f;
    public float IDLE_SECONDS = 2f;
    [Range(0.0f, 1.0f)]
    public float IDLE_PERCENT = 0.1f;
    public float DEFAULT_FALLING_MASS = 500;
    [Range(0.0f, 0.1f)]
    public float FALLING_SCALE = 0.025f;
    [Range(0f, 1f)]
    public float SPECIAL_PERCENT = 0.7f;
    [Range(0f, 1f)]
    public float MESSAGE_PERCENT = 0.7f;
    public float ENABLE_TALK_DELAY = 30.0f;
    /// <summary>
    /// The integer Random.Range excludes its upper bound, so this yields 1 to 5.
    /// </summary>
    public int RANDOM_TALK_MESSAGE_NUM
    {
        get { return Random.Range(1, 6); }
    }
    public float RANDOM_SPEED_X
    {
        get { return Random.Range(X_POSITION_MOVE_SPEED_MIN, X_POSITION_MOVE_SPEED_MAX); }
    }

    public float RANDOM_SPEED_Y
    {
        get { return Random.Range(Y_POSITION_MOVE_SPEED_MIN, Y_POSITION_MOVE_SPEED_MAX); }
    }

    public float RANDOM_MOVE_RANGE
    {
        get { return Random.Range(MOVE_SECONDS_RANGE_MIN, MOVE_SECONDS_RANGE_MAX); }
    }
    public float RANDOM_INTERACTING_RANGE
    {
        get { return Random.Range(INTERACTING_SECONDS_RANGE_MIN, INTERACTING_SECONDS_RANGE_MAX); }
    }
    /// <summary>
    /// Diagonal moves, where both x and y are nonzero, blend the two speeds 80/20 with the
    /// defaults: speedX 1.5 and speedY 1.0 give 1.4. Straight moves scale by the axis in use: x=1,
    /// y=0 and speedX 1.5 give 1.5 times 1.4, which is 2.1.
    /// </summary>
    public float GetRandomSpeed(float speedX, float speedY, float x, float y)
    {
        if (x != 0.0f && y != 0.0f)
        {
            return speedX * XY_ANIMATOR_SPEED_SCALE_X + speedY * XY_ANIMATOR_SPEED_SCALE_Y;
        }
        else
        {
            return speedX * Mathf.Abs(x) * X_ANIMATOR_SPEED_SCALE + speedY * Mathf.Abs(y) * Y_ANIMATOR_SPEED_SCALE;
        }

    }

    public bool SpecialMotionActivated
    {
        get
        {
            return Random.Range(0f, 1f) < SPECIAL_PERCENT;
        }
    }
    public bool MessageMotionActivated
    {
        get
        {
            return Random.Range(0f, 1f) < MESSAGE_PERCENT;
        }
    }

    /// <summary>
    /// Per-frame downward step: at deltaTime 0.016, mass 500 and scale 0.025 this moves 0.2 units
    /// down.
    /// </summary>
    public Vector3 GetFallingVector(float scale)
    {
        return Vector3.down * Time.deltaTime * DEFAULT_FALLING_MASS * scale;
    }
}
