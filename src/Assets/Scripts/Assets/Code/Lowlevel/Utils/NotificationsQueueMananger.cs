using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 유니티 SendMessage로 노티 날려보고
/// 하나의 어뉴리 매니저로 잠금 기능을 구현해보자
/// </summary>
public class NotificationsQueueMananger : SingletonMonoBehaviour<NotificationsQueueMananger>
{
    private Queue notiQue;

    private bool isRunningDeque = false;
	
    void Awake()
    {
        notiQue = new Queue();
    }

    /// <summary>
    /// 큐가 비어있는지 안비어있는지 확인한다.
    /// true 큐가 존재한다. 메시지가 큐에 쌓여 있다. 안비어있다.
    /// false 큐가 없다. 비어있다.
    /// </summary>
    /// <returns></returns>
    public bool IsRemainQue()
    {
        if (notiQue == null)
            return false;

        if (notiQue.Count > 0)
            return true;
        else
            return false;
    }

    public void EnqueueNoti(Model model)
    {
        bool onPostpone = false;

        // 인게임 씬이 아닌경우 모두 보낸다.
        // 로비씬인 경우도 보낸다 로비씬에서도 매니저들은 로드 되어 있기 때문이다.
        if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.Ingame))
        {
            // 인게임 씬은 감춘다
            
			// 탐색창 열려있는 상태
			if(Ingame.inst.game.gameStatus == GameContext.IngameStatus.Searching) {
				onPostpone = true;
			}

			// 전투중 연출
            // 기습 or 턴 상황
			if (Ingame.inst.game.gameStatus == GameContext.IngameStatus.Battle) {
				if (BattleManager.Instance.GetBattleMode() == BattleMode.SurpriseAttack) {
					onPostpone = true;    
				} else if (BattleManager.Instance.GetSequence() == BattleManager.Sequence.Fighting) {
					onPostpone = true;
				}
			}
        }

        if (onPostpone) {
            notiQue.Enqueue(model);
		}
		else {
			model.target.SendMessage(model.method, model.param, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void ExecuteNotification()
    {
        if (!isRunningDeque)
        {
            StartCoroutine(DequeueNoti());
        }
    }

    /// <summary>
    /// 노티 보내는 Coroutine.
    /// </summary>
    /// <returns></returns>
    private IEnumerator DequeueNoti()
    {
        isRunningDeque = true;

        while (notiQue.Count > 0 && notiQue != null)
        {
            Model c = (Model)notiQue.Dequeue();
            try
            {
                c.target.SendMessage(c.method, c.param, SendMessageOptions.DontRequireReceiver);
                c = null;
            }
            catch (System.Exception ex)
            {
                isRunningDeque = false;
                AcLogger.LogError("[Noti_Que] Dequeue.Exception = " + ex.Message);
                ex = null;
            }
            yield return new WaitForFixedUpdate();
        }
        isRunningDeque = false;
    }

    /// <summary>
    /// 노티 하나로 뭉치기.
    /// </summary>
    public class Model
    {
        public GameObject target;
        public object param;
        public string method;

        public Model(GameObject target, string method, object param)
        {
            this.target = target;
            this.param = param;
            this.method = method;
        }
    }
}
