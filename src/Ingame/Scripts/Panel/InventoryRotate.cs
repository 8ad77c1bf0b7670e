using System.Collections;
using UnityEngine;

/// <summary>
/// 게임 화면의 인벤토리 회전 목록. 보통/퀵슬롯 형태를 바꾸고, 고른 칸으로 목록을 돌린다.
/// </summary>
public class InventoryRotate : MonoBehaviourInstance<InventoryRotate>
{
    public enum InventoryType
    {
        Normal,
        Quick
    }

    private const float SLOT_WIDTH = 100f;
    private const float VIBRATE_TIME = 0.3f;

    private InventoryType _type = InventoryType.Normal;
    private bool _isRotatable = true;
    private Transform _scroll;
    private BoxCollider2D _collider;

    protected override void _Awake()
    {
        _scroll = AcGameObject.FindComponent<Transform>(transform, "InvenScroll");
        _collider = GetComponent<BoxCollider2D>();
    }

    public bool EqualInventoryType(InventoryType type)
    {
        return _type == type;
    }

    public void ChangeInventoryType(InventoryType type)
    {
        _type = type;
        Ingame_Panel<Ingame_Basic>.inst.ChangeInvenTypeSprite(type);
    }

    /// <summary>
    /// 인벤토리 형태 버튼을 누르면 보통/퀵슬롯을 바꾼다. 회전이 막혀 있으면 바꾸지 않는다.
    /// </summary>
    public void PowerChangeInventoryType()
    {
        if (_isRotatable)
            ChangeInventoryType(_type == InventoryType.Normal ? InventoryType.Quick : InventoryType.Normal);
    }

    public void SetRotateStatus(bool isRotatable)
    {
        _isRotatable = isRotatable;
    }

    public void ActiveCollider(bool blCollider)
    {
        if (_collider != null)
            _collider.enabled = blCollider;
    }

    /// <summary>
    /// index 번째 칸이 맨 앞에 오도록 목록을 돌린다.
    /// </summary>
    public void SetInventoryPosition(int index)
    {
        Vector3 pos = _scroll.localPosition;
        _scroll.localPosition = new Vector3(-index * SLOT_WIDTH, pos.y, pos.z);
    }

    /// <summary>
    /// 쓸 수 없는 아이템을 눌렀을 때 인벤토리를 흔들고 이유를 행동 기록에 남긴다.
    /// </summary>
    public void Vibrate(string message)
    {
        Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, message);
        StopAllCoroutines();
        StartCoroutine(Shake());
    }

    private IEnumerator Shake()
    {
        Vector3 origin = transform.localPosition;
        for (float time = 0; time < VIBRATE_TIME; time += Time.deltaTime)
        {
            transform.localPosition = origin + new Vector3(Mathf.Sin(time * 60f) * 5f, 0, 0);
            yield return null;
        }
        transform.localPosition = origin;
    }
}
