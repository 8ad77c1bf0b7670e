/*
 * Static and shared across games, so it keeps collecting until Clear; disconnectCount resets
 * together with the list.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 인게임 소켓 응답 지연(ms) 기록: 게임이 끝나면 결과와 함께 서버로 보낸다.
/// </summary>
public static class ArchLatencyLogger
{
	private static List<float> _latencies = new List<float>();

	public static int disconnectCount = 0;

	public static void Add(float latency)
	{
		_latencies.Add(latency);
	}

	public static void Clear()
	{
		_latencies.Clear();
		disconnectCount = 0;
	}

	/// <summary>
	/// An empty list gives 0 for max, min and average, because Linq's Max, Min and Average throw on
	/// an empty sequence.
	/// </summary>
	public static float GetMax() { return _latencies.Count == 0 ? 0f : _latencies.Max(); }
	public static float GetMin() { return _latencies.Count == 0 ? 0f : _latencies.Min(); }
	public static float GetAvg() { return _latencies.Count == 0 ? 0f : _latencies.Average(); }
	public static int GetCount() { return _latencies.Count; }
}
