using System;
using BlackSurvival.Model;

public static class InteractTypeExtension
{
    // 가구의 상호작용 종류에 붙일 컴포넌트 타입
    public static Type Interaction(this InteractType type)
    {
        return typeof(SDInteraction);
    }
}
