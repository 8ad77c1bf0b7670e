// Stand-in for Dianhun.DianhunService (Dianhun customer support SDK): the support service is not rebuilt and opens no
// connection, so asking for its web page always fails with the reason as the message.
using System;

namespace Dianhun
{
	public static class DianhunService
	{
		public static void GetWebViewContentUrl(DianhunServiceData data, Action<bool, string> callback)
		{
			callback(false, "Customer support is not available");
		}
	}
}
