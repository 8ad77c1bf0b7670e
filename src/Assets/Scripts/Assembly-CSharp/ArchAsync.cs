/*
 * Runs several callback-style tasks together and reports once after all of them have answered.
 * Each task receives a shared done callback; a counter tracks how many are still pending, and a
 * flag ANDs their results. OnSuccess or OnFail fires, then onComplete with the combined result.
 */
using System;

/// <summary>
/// 여러 요청을 함께 보내고, 모두 끝나면 성공/실패를 알린다. 요청은 cb(성공 여부)로 끝을 알린다.
/// </summary>
public class ArchAsync
{
	private Action<Action<bool>>[] _tasks;
	private Action _onSuccess;
	private Action _onFail;

	private ArchAsync(Action<Action<bool>>[] tasks)
	{
		_tasks = tasks;
	}

	public static ArchAsync Parallel(params Action<Action<bool>>[] tasks)
	{
		return new ArchAsync(tasks);
	}

	public ArchAsync OnSuccess(Action onSuccess)
	{
		_onSuccess = onSuccess;
		return this;
	}

	public ArchAsync OnFail(Action onFail)
	{
		_onFail = onFail;
		return this;
	}

	public void Excute(Action<bool> onComplete = null)
	{
		int remain = _tasks.Length;
		bool allSucceeded = true;
		Action<bool> done = isSuccess =>
		{
			allSucceeded &= isSuccess;
			// Returns until the last task reports. A single false makes the whole run fail.
			if (--remain > 0)
				return;

			if (allSucceeded)
				_onSuccess?.Invoke();
			else
				_onFail?.Invoke();
			onComplete?.Invoke(allSucceeded);
		};

		// With no tasks, remain is set to 1 so that one done(true) call brings it to 0 and reports
		// success at once.
		if (remain == 0)
		{
			remain = 1;
			done(true);
			return;
		}

		foreach (Action<Action<bool>> task in _tasks)
			task(done);
	}
}
