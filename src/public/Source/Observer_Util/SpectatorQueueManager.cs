using System.Collections.Generic;
using BlackSurvival.Model.Spectator;

/// <summary>
/// 관전 로그를 시간 순서로 쌓아 두었다가, 경기 진행 시간(ms)에 이른 것부터 관전 화면에 넘긴다.
/// </summary>
public class SpectatorQueueManager
{
	private Queue<BattleActionSet> _actions = new Queue<BattleActionSet>();

	public void Enqueue(List<BattleActionSet> battleActionList, bool startLogProgress, double playTime)
	{
		if (battleActionList != null)
		{
			foreach (BattleActionSet set in battleActionList)
				_actions.Enqueue(set);
		}

		if (!startLogProgress)
			return;

		while (_actions.Count > 0 && _actions.Peek().time <= playTime)
			Spectator.inst.context.UpdateStatus(_actions.Dequeue());
	}
}
