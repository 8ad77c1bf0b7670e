/*
 * Measures ping round trips in milliseconds with System.Net.NetworkInformation.Ping, polling the
 * async task from a coroutine each frame. PingTest repeats one host at a fixed interval and keeps
 * the successful samples for GetMax, GetMin and GetAvg. PingAndRecord measures every host in a
 * server list once and writes the result into each entry. Because PingTest and Clear call
 * StopAllCoroutines, they also cancel unfinished PingAndRecord measurements.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using BlackSurvival.Model.Models;
using UnityEngine;

/// <summary>
/// 서버까지의 핑(ms)을 잰다: 매칭 서버는 주기적으로 재어 기록하고, 지역 서버 목록은 한 번씩 재어 매칭 옵션에 싣는다.
/// </summary>
public class ArchPingChecker : SingletonMonoBehaviour<ArchPingChecker>
{
	private const int PING_TIMEOUT_MS = 1000;

	/// <summary>
	/// Filled only by RepeatPing, and failed pings are skipped, so the statistics cover successful
	/// samples only.
	/// </summary>
	private List<long> _pings = new List<long>();

	public List<PingServerData> p_pingServerList { get; private set; } = new List<PingServerData>();

	// 한 번 잰 핑(ms), 실패하면 -1
	private IEnumerator Measure(string host, System.Action<long> callback)
	{
		Task<PingReply> task;
		using (System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping())
		{
			try
			{
				// Times out after 1000 ms. If starting the ping throws, the result is reported as
				// -1 right away.
				task = ping.SendPingAsync(host, PING_TIMEOUT_MS);
			}
			catch (System.Exception e)
			{
				AcLogger.LogWarning("[ArchPingChecker] {0} : {1}", host, e.Message);
				callback(-1);
				yield break;
			}
			// Yields each frame instead of blocking; the Ping is disposed only after the task has
			// finished.
			while (!task.IsCompleted)
				yield return null;
		}
		// A faulted or cancelled task, or a reply other than Success, gives -1.
		bool isSuccess = task.Status == TaskStatus.RanToCompletion && task.Result.Status == IPStatus.Success;
		callback(isSuccess ? task.Result.RoundtripTime : -1);
	}

	public void PingTest(string host, float interval)
	{
		StopAllCoroutines();
		StartCoroutine(RepeatPing(host, interval));
	}

	private IEnumerator RepeatPing(string host, float interval)
	{
		while (true)
		{
			yield return Measure(host, ms =>
			{
				if (ms >= 0)
					_pings.Add(ms);
			});
			yield return new WaitForSeconds(interval);
		}
	}

	public void PingAndRecord(List<PingServerData> serverList)
	{
		p_pingServerList = serverList ?? new List<PingServerData>();
		foreach (PingServerData server in p_pingServerList)
		{
			PingServerData target = server;
			// Copies the loop variable for the lambda. A failed ping stores -1 in that server's
			// entry.
			StartCoroutine(Measure(target.pingHost, ms => target.ping = (int)ms));
		}
	}

	public void Clear()
	{
		StopAllCoroutines();
		_pings.Clear();
	}

	/// <summary>
	/// Every statistic returns 0 when there are no samples.
	/// </summary>
	public long GetMax() { return _pings.Count == 0 ? 0 : _pings.Max(); }
	public long GetMin() { return _pings.Count == 0 ? 0 : _pings.Min(); }
	/// <summary>
	/// The average is truncated; samples of 10 and 15 give 12.
	/// </summary>
	public long GetAvg() { return _pings.Count == 0 ? 0 : (long)_pings.Average(); }
	public int GetCount() { return _pings.Count; }
}
