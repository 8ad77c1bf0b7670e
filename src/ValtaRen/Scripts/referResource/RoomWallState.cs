// 캐릭터가 닿은 연구실 벽: 벽 쪽 방향을 가진다.
public struct RoomWallState
{
    public SDDirection direction;

    public float vecterX()
    {
        return direction.vecterX();
    }

    public float vecterY()
    {
        return direction.vecterY();
    }
}
