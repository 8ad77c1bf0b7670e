/*
 * Time helpers for the next midnight in Korea Standard Time and for remaining-time strings.
 * GetTimeToString splits seconds into the chosen units, and the AutoUseTwoUnit overloads pick the
 * two largest units that fit.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 남은 시간 표시와 한국 시간(KST) 자정
/// </summary>
public static class AcTime
{
	/// <summary>
	/// KST is UTC+9, with no daylight saving.
	/// </summary>
	private static readonly TimeSpan KST_OFFSET = TimeSpan.FromHours(9);

	public static DateTime GetMidnightInKst()
	{
		// For example, at 16:30 UTC it is 01:30 KST on the next calendar day.
		DateTime nowKst = DateTime.UtcNow + KST_OFFSET;
		// Continuing that example, the next KST midnight is 15:00 UTC that same next day, returned
		// in the device's local time.
		return (nowKst.Date.AddDays(1) - KST_OFFSET).ToLocalTime();
	}

	public static TimeSpan GetRemainingTimeUntilMidnightInKst()
	{
		// Both sides are local times, so the result is the plain time left, 22.5 hours in the
		// example above.
		return GetMidnightInKst() - DateTime.Now;
	}

	// isElectronicClock: 00:00:00 꼴
	public static string GetTimeToString(double seconds, bool useDay, bool useHour, bool useMinute, bool useSecond, bool isElectronicClock)
	{
		// Negative input becomes 0. Fractions of a second are cut off by the long cast below.
		TimeSpan time = TimeSpan.FromSeconds(Math.Max(0, seconds));
		List<string> parts = new List<string>();
		long rest = (long)time.TotalSeconds;
		// Each chosen unit takes the largest share and leaves the remainder for the next. For
		// example, 93784 gives 1 day, 2 hours, 3 minutes and 4 seconds, or "01:02:03:04" in clock
		// form. An unused larger unit folds into the next one, so 90000 seconds with no day unit
		// gives 25 hours.
		if (useDay) { parts.Add(Unit(rest / 86400, "일", isElectronicClock)); rest %= 86400; }
		if (useHour) { parts.Add(Unit(rest / 3600, "시간", isElectronicClock)); rest %= 3600; }
		if (useMinute) { parts.Add(Unit(rest / 60, "분", isElectronicClock)); rest %= 60; }
		if (useSecond) parts.Add(Unit(rest, "초", isElectronicClock));
		return string.Join(isElectronicClock ? ":" : " ", parts);
	}

	// 남은 시간의 큰 두 단위 (2일 3시간, 5분 10초 ...)
	public static string GetTimeToString_AutoUseTwoUnit(int seconds, bool isElectronicClock)
	{
		// Examples: 90061 gives days and hours; 3700 gives hours and minutes, "01:01" in clock
		// form; 59 gives "00:59".
		if (seconds >= 86400)
			return GetTimeToString(seconds, true, true, false, false, isElectronicClock);
		if (seconds >= 3600)
			return GetTimeToString(seconds, false, true, true, false, isElectronicClock);
		return GetTimeToString(seconds, false, false, true, true, isElectronicClock);
	}

	public static string GetTimeToString_AutoUseTwoUnit(TimeSpan time, bool isElectronicClock)
	{
		// Fractional seconds are dropped by the int cast.
		return GetTimeToString_AutoUseTwoUnit((int)time.TotalSeconds, isElectronicClock);
	}

	private static string Unit(long value, string unit, bool isElectronicClock)
	{
		// The clock form pads to two digits, but values of 100 or more print in full. The text
		// form appends the localized unit word.
		return isElectronicClock ? value.ToString("00") : value + LocalizationDB.Dynamic(unit);
	}
}
