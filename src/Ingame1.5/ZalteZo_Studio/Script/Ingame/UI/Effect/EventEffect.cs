using System.Collections.Generic;
using UnityEngine;

// 화면 오른쪽에서 들어오는 이벤트 방송 패널. 자식 하나가 방송 한 칸이다.
public class EventEffect : Ingame_Panel<EventEffect>
{
    private const float SLOT_GAP_Y = 110f;

    private readonly List<EventEffectUI> _slots = new List<EventEffectUI>();
    private readonly Queue<EventEffectData> _waiting = new Queue<EventEffectData>();

    protected override void _Awake()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            EventEffectUI slot = new EventEffectUI(transform.GetChild(i).gameObject, i);
            slot.SetActive(false);
            _slots.Add(slot);
        }
    }

    public void AddNewEventEffect(EventEffectType type, int charSkinType = 0, string nickName = "", int damage = 0, int skillCode = 0, bool hitSuccess = true)
    {
        _waiting.Enqueue(new EventEffectData(type, charSkinType, nickName, damage, skillCode, hitSuccess));
        ShowWaiting();
    }

    public bool IsPlayingEvent()
    {
        return _waiting.Count > 0 || _slots.Exists(x => x.GetGameObject().activeSelf);
    }

    private void Update()
    {
        ShowWaiting();
    }

    private void ShowWaiting()
    {
        int index;
        while (_waiting.Count > 0 && (index = _slots.FindIndex(x => !x.GetGameObject().activeSelf)) >= 0)
        {
            _slots[index].SetActive(true);
            _slots[index].SetEventEffectTypeAndShowEffect(_waiting.Dequeue(), new Vector2(0f, -SLOT_GAP_Y * index));
        }
    }
}
