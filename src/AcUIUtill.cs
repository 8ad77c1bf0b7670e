/*
 * Extension helpers that reparent a GameObject in one of three ways and reset its local transform.
 */
using UnityEngine;

public static class AcUIUtill
{
    public enum AcE_InitializeType
    {
        ZeroPositionStays,      // 0,0.0 잇는 채로 유지 World space
        WorldPositionStays,     // parent의 상태대로 가지고 감
        LocalPositionStays,     // local position을 가지고감

    }
    public static void SetParent(this GameObject go, Transform parent, AcE_InitializeType InitializeType = AcE_InitializeType.ZeroPositionStays)
    {
        switch (InitializeType)
        {
            case AcE_InitializeType.ZeroPositionStays:

                // Keeps world placement during the reparent, then resets local scale, rotation and
                // position, so the object ends up at the parent's origin.
                go.transform.SetParent(parent);
                InitializeTransform(go);

                break;
            case AcE_InitializeType.WorldPositionStays:
                
                go.transform.SetParent(parent);
                
                break;
            case AcE_InitializeType.LocalPositionStays:

                // Passing false keeps the local position, rotation and scale values, so the world
                // placement changes to follow the new parent.
                go.transform.SetParent(parent, false);

                break;
        }
    }

    public static void InitializeTransform(this GameObject go)
    {
        if (go != null)
        {
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localPosition = Vector3.zero;
        }
    }   
}
