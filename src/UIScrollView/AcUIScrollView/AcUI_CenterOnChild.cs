using UnityEngine;

/// <summary>
/// 그리드의 idx 번째(보이는 것만 센다) 항목을 스크롤 뷰 가운데로 옮긴다.
/// </summary>
public class AcUI_CenterOnChild : UICenterOnChild
{
    public void ShowItemIdxForCenterOnClick(int idx)
    {
        int count = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf)
                continue;
            if (count++ == idx)
            {
                CenterOn(child);
                return;
            }
        }
    }
}
