using System;

public static class DateTimeString
{
	// 지난 시간: 방금 전, n분 전, n시간 전, n일 전
	public static string GetElapsedTime(DateTime dateTime)
	{
		TimeSpan elapsed = DateTime.Now - dateTime;
		if (elapsed.TotalMinutes < 1)
			return LocalizationDB.Dynamic("방금 전");
		if (elapsed.TotalHours < 1)
			return LocalizationDB.StringFormat("{0}분 전", (int)elapsed.TotalMinutes);
		if (elapsed.TotalDays < 1)
			return LocalizationDB.StringFormat("{0}시간 전", (int)elapsed.TotalHours);
		return LocalizationDB.StringFormat("{0}일 전", (int)elapsed.TotalDays);
	}
}
