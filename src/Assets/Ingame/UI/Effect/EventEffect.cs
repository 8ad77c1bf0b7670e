/*
 * Queues event broadcasts and shows them one at a time through a single EventEffectUI.
 * AddNewEventEffect only enqueues the data. Update starts the next entry only when the queue is
 * non-empty and the effect object is inactive, so the next item waits until that object is
 * switched off again. _Awake must run before Update or IsPlayingEvent, since both use _effectUI.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 게임 화면의 이벤트 방송. 들어온 이벤트를 차례로 하나씩 보여준다.
/// </summary>
public class EventEffect : Ingame_Panel<EventEffect>
{
    private readonly Queue<EventEffectData> _queue = new Queue<EventEffectData>();
    private EventEffectUI _effectUI;
    /// <summary>
    /// Local position of the EventEffect child, captured once in _Awake and handed to every shown
    /// effect as its anchor.
    /// </summary>
    private Vector2 _anchor;

    protected override void _Awake()
    {
        GameObject effect = AcGameObject.FindChild(gameObject, "EventEffect");
        _anchor = effect.transform.localPosition;
        _effectUI = new EventEffectUI(effect, 0);
        _effectUI.SetActive(false);
    }

    private void Update()
    {
        // At most one item is dequeued per frame, and only after the previous one has hidden its
        // object.
        if (_queue.Count == 0 || IsPlayingEvent())
            return;
        _effectUI.SetActive(true);
        _effectUI.SetEventEffectTypeAndShowEffect(_queue.Dequeue(), _anchor);
    }

    public bool IsPlayingEvent()
    {
        return _effectUI.GetGameObject().activeSelf;
    }

    public void AddNewEventEffect(EventEffectType type, int charNum = 0, string nickName = "", int damage = 0, int skillCode = 0, bool hitSuccess = true)
    {
        _queue.Enqueue(new EventEffectData(type, charNum, nickName, damage, skillCode, hitSuccess));
    }
}
