/*
 * Maps each SD movement direction to a unit x/y vector and a facing rotation, and picks a new
 * direction to walk in when a character turns.
 */
using System.Collections.Generic;
using UnityEngine;

public struct DirectionData {
    public Vector2 vector;
    public Quaternion rotation;
    /// <summary>
    /// Leftward directions use a 180-degree y rotation and all others use none, so the rotation
    /// only encodes left versus right.
    /// </summary>
    public DirectionData(float x, float y, float rotationY) {
        vector = new Vector2(x, y);
        rotation = Quaternion.Euler(0f, rotationY, 0f);
    }
}
public static class DirectionExtension {
    public static readonly int DIRECTION_LENGTH = 8;
    public static readonly Dictionary<SDDirection, DirectionData> directions = new Dictionary<SDDirection, DirectionData> { { SDDirection.NONE, new DirectionData(0, 0, 0) }, { SDDirection.LEFT, new DirectionData(-1, 0, 180) }, { SDDirection.RIGHT, new DirectionData(1, 0, 0) }, { SDDirection.UP, new DirectionData(0, 1, 0) }, { SDDirection.DOWN, new DirectionData(0, -1, 0) }, { SDDirection.UP_LEFT, new DirectionData(-1, 1, 180) }, { SDDirection.UP_RIGHT, new DirectionData(1, 1, 0) }, { SDDirection.DOWN_LEFT, new DirectionData(-1, -1, 180) }, { SDDirection.DOWN_RIGHT, new DirectionData(1, -1, 0) } };

    public static float vecterX(this SDDirection direction) {
        return directions[direction].vector.x;
    }
    public static float vecterY(this SDDirection direction) {
        return directions[direction].vector.y;
    }
    public static Quaternion rotation(this SDDirection direction) {
        return directions[direction].rotation;
    }

    /// <summary>
    /// Unless forceWalk is set, returns NONE with chance IDLE_PERCENT. Otherwise each axis takes a
    /// value other than the current one: for RIGHT (1,0), x comes from -1 or 0 and y from -1 or 1.
    /// When both axes could be 0, as for diagonals, a coin flip removes 0 from one of them, so the
    /// random choice is never (0,0).
    /// </summary>
    public static SDDirection Opposite(this SDDirection direction, List<RoomWallState> walls, bool forceWalk) {
        if (!forceWalk && Random.Range(0f, 1f) < MonoBehaviourInstance<SDCharacterConfig>.inst.IDLE_PERCENT) {
            return SDDirection.NONE;
        }
        var vectoryList = new List<int>() { -1, 0, 1 };
        var normalList = new List<int>() { -1, 0, 1 };
        vectoryList.Remove((int)vecterX(direction));
        normalList.Remove((int)vecterY(direction));
        if (vectoryList.Count > 1 && vectoryList.Contains(0) && normalList.Count > 1 && normalList.Contains(0)) {
            if (Random.Range(0, 2) == 0) {
                vectoryList.Remove(0);
            }
            else {
                normalList.Remove(0);
            }
        }
        int opvectorx = vectoryList[Random.Range(0, vectoryList.Count)];
        int opvectory = normalList[Random.Range(0, normalList.Count)];
        // Each wall forces the axis it lies on to point away from it: a wall at x 1 gives x -1.
        // Later walls override earlier ones.
        if (walls != null && walls.Count > 0) {
            foreach (var state in walls) {
                if (state.vecterX() != 0) {
                    opvectorx = (state.vecterX() == 1 ? -1 : 1);
                }
                if (state.vecterY() != 0) {
                    opvectory = (state.vecterY() == 1 ? -1 : 1);
                }
            }
        }
        // Maps the chosen pair back to its key; every pair of -1, 0 and 1 is in the table.
        foreach (var key in directions.Keys) {
            if (vecterX(key) == opvectorx && vecterY(key) == opvectory) {
                return key;
            }
        }
        throw new System.Exception();
    }
}
