/*
 * Runs queued method calls one at a time, each after its own delay, on a coroutine owned by this
 * component. Callers add entries with addEntry and then call EnqueByTimeTable to start a run. The
 * coroutine waits one frame, counts down the head entry's delay, and DequeueSceanrioStep invokes
 * that entry by reflection and starts the coroutine again for the next entry. IsEndExcute is false
 * while a run is in progress, which stops EnqueByTimeTable from starting a second one. ClearQueue
 * drops pending entries, stops the coroutine and resets the flag.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Collections;
using System.Reflection;


public class DelegateQueueControl : MonoBehaviour
{
	/// <summary>
	/// One queued call: the target instance, its argument array, the method to invoke, and the
	/// seconds to wait before invoking it.
	/// </summary>
	class Entry
	{
		public object _targetObj = null;
		public object[] _params = null;
		public MethodInfo _method = null;
		public float _delayTime = 0;
	};

	bool isEndExcute = true;	// 큐에 담긴걸 모두 실행했는가
	public bool IsEndExcute
	{
		set { isEndExcute = value; }
		get { return isEndExcute; }
	}
	float currentDelayTime = 0;	// 현재 딜레이 타임

	Queue<Entry> queue = null;	// 큐

	// 진행중인 딜레이 스킵시키기
	public void SkipDelayTime()
	{
		AcLogger.Debug("***[DelegateQueueControl] SkipDelayTime");

		// A negative value ends the countdown loop in ExcuteEnqueByTimeTable at its next check.
		// When no delay is counting down, nothing changes.
		if( currentDelayTime > 0 )
			currentDelayTime = -1;
	}

	// 큐에 남은게 있는지 체크
	public bool IsRemainQueue()
	{
		if( queue == null )
			queue = new Queue<Entry>();

		if( queue.Count > 0 )
			return true;

		return false;
	}

	// 큐에 Action 추가
	// params : 해당 함수의 인자값들
	// methodType : Action의 리플렉션 값
	public void addEntry( object targetObj, float delayTime, List<object> param, MethodInfo methodType )
	{
		if( queue == null )
			queue = new Queue<Entry>();

		// ToArray copies the list, so later changes to param do not alter the queued arguments.
		queue.Enqueue( new Entry(){ _targetObj = targetObj, _delayTime = delayTime, _params = param.ToArray(), _method = methodType } );
	}
	
	public void addEntry( object targetObj, float delayTime, object[] param, MethodInfo methodType )
	{
		if( queue == null )
			queue = new Queue<Entry>();

		queue.Enqueue( new Entry(){ _targetObj = targetObj, _delayTime = delayTime, _params = param, _method = methodType } );
	}

	// 큐에 Action 추가
	public void addEntry( float delayTime, Action _action )
	{
		if( queue == null )
			queue = new Queue<Entry>();

		queue.Enqueue( new Entry(){ _targetObj = _action.Target, _delayTime = delayTime, _params = _action.Method.GetParameters(), _method = _action.Method } );
	}

	public void EnqueByTimeTable(){

		// Starts nothing while a run is active, while the queue is empty or while the component is
		// inactive. StartCoroutine needs an active, enabled behaviour.
		if (IsEndExcute && queue != null && queue.Count > 0)
		{
			if (isActiveAndEnabled)
			{
				IsEndExcute = false;
				StartCoroutine(ExcuteEnqueByTimeTable());
			}
		}
	}

	// 큐에서 함수꺼내서 딜레이 시키고 실행
	IEnumerator ExcuteEnqueByTimeTable()
	{
		yield return null;	// one frame 늦어지도록..

		if( queue.Count > 0 )
		{
			Entry newEntry = queue.Peek();
			currentDelayTime = newEntry._delayTime;
			// Each pass subtracts the frame time and waits for the next fixed update. For example,
			// a delay of 0.5 with steps of 0.02 ends after 25 passes; SkipDelayTime can cut it
			// short.
			while (currentDelayTime > 0)
			{ 
				if(Application.isPlaying){
					currentDelayTime -= Time.deltaTime;
					yield return new WaitForFixedUpdate();
				}
			}
			if( queue.Count > 0 )
				DequeueSceanrioStep();
		}
		else
			yield return null;
	}
    
	public void DequeueSceanrioStep()
	{
		// With fewer than two entries this call takes the last one, so the run is marked finished
		// before that method is invoked.
		if( queue.Count < 2 )
			IsEndExcute = true;
		
		
		Entry entry = queue.Dequeue();
        
		entry._method.Invoke( entry._targetObj, entry._params );

		// Chains the next entry with a fresh coroutine, so each entry gets its own one-frame wait
		// and delay. Otherwise the run ends here.
		if ( queue.Count > 0 &&isActiveAndEnabled)
		{
			StartCoroutine(ExcuteEnqueByTimeTable());
		}
		else
			IsEndExcute = true;
    }

	// 큐 클리어
	public void ClearQueue()
	{
		if (queue != null)
			queue.Clear();
		StopAllCoroutines();
		currentDelayTime = 0;
		IsEndExcute = true;
	}
}
