/*
 * Runs the app's version check and chooses a CDN. It requests /init and copies hideContents to the
 * player info. If the response names a fallback server, it switches to that server once and asks
 * again. Failed requests are retried with a growing delay, and after that the user is asked
 * whether to try again or quit. If an update is recommended, the user may go to the store.
 * Otherwise the CDN base is picked: the China URL in China, and elsewhere the AWS URL if a ping to
 * its host is fast, else the base URL. Every path that sets a CDN logs success and calls End.
 */
using System;
using System.Collections;
using Neptune.Http;
using UnityEngine;

/// <summary>
/// Check server suppoting version
/// </summary>
public class AcUIS_Step_VersionCheck : AcUIS_StepBase
{

	/// <summary>
	/// Number of delayed retries allowed after an error before the dialog appears. reTryInitCount
	/// counts them.
	/// </summary>
	private int maxReTryCount = 5;
	private float plusDelayValue = 3f;
	/// <summary>
	/// Set once a fallbackUri has been applied, so a later response that still carries fallbackUri
	/// does not redirect again.
	/// </summary>
	private bool isUnderFallback = false;
	private int reTryInitCount = 0;
	private InitResult initResult;

	protected override void _Excute()
    {
        SetStateUI("Doing check version.");
		AcLogger.DebugHighlight($"[InitApp] deviceModel = {SystemInfo.deviceModel}");

		RequestInitApi();
	}
	
	/// <summary>
	/// Shape of the /init response handed to the request callback. isSelectedAWS is private and
	/// changes only through SetSelectedAWS.
	/// </summary>
	private class InitResult
	{
		public string assetDownloadUrlChn;
		public string assetDownloadUrlBase;
		public string assetDownloadUrlAws;
		public System.Collections.Generic.List<BlackSurvival.Model.AssetBundle> latestAssetBundles;
		public bool updateRecommended;
		public bool serverCheck;
		public string serverCheckMessage;
		public string fallbackUri;
		private bool isSelectedAWS;
		public bool isChinaLocation;
		public bool hideContents;

		public void SetChinaLocation(bool isChina)
		{
			isChinaLocation = isChina;
		}

		public bool IsSelectedAWS() { return isSelectedAWS; }
		public void SetSelectedAWS(bool isSelected) { this.isSelectedAWS = isSelected; }

		/// <summary>
		/// A China location wins over the AWS selection. With neither set, the base URL is
		/// returned.
		/// </summary>
		public string GetAssetDownloadUrlBase()
		{
			if (isChinaLocation)
				return assetDownloadUrlChn;

			if (isSelectedAWS)
				return assetDownloadUrlAws;

			return assetDownloadUrlBase;
		}
	}

	public Neptune.Http.HttpRequest InitApiRequest()
	{
		return HttpRequestFactory.Get(ApiConstants.Url("/init"));
	}

	private void RequestInitApi()
	{
		RequestDelegate.request<InitResult>(InitApiRequest(), isBlock: false, (err, res) =>
		{
			initResult = res;
			AcLogger.DebugBlue("<======================= China CDN Path: " + initResult?.assetDownloadUrlChn);
			AcLogger.DebugBlue("<======================= Base CDN Path : " + initResult?.assetDownloadUrlBase);
			AcLogger.DebugBlue("<======================= AWS CDN Path : " + initResult?.assetDownloadUrlAws);

			if (initResult != null)
				AcSingleton<AcPlayerInfo>.Instance.IsHideContents = initResult.hideContents;

			// This check runs before err is examined. A response carrying a fallbackUri therefore
			// redirects to that server and repeats the request, even when err is set.
			if (initResult != null && !isUnderFallback && !string.IsNullOrEmpty(initResult.fallbackUri))
			{
				ApiConstants.SetServerUrl(initResult.fallbackUri);
				isUnderFallback = true;
				RequestInitApi();
				return;
			}

			if (err != null)
			{
				SetStateUI($"Doing Retry check version.");
				if (reTryInitCount < maxReTryCount)
				{
					// Delays grow by 3 s per attempt. Counts 0 to 4 give waits of 1, 4, 7, 10 and
					// 13 seconds, and a sixth failure opens the dialog.
					float reTryDelay = plusDelayValue * reTryInitCount + 1.0f; //1초의 딜레이
					++reTryInitCount;
					AcLogger.DebugHighlight($"[InitApp] DelayCall : reTryDelay = {reTryDelay}");
					DelayCall(() => RequestInitApi(), reTryDelay);
				}  
				else
				{
					// The count is reset so that answering yes allows another full series of
					// retries.
					reTryInitCount = 0;
					AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("업데이트 정보 요청에 실패했습니다.\\n다시 시도하시겠습니까?", "알림", 
						AcE_MESSAGE_BOX_TYPE.ERROR_YES_NO, (confirm) => {
							if(confirm == AcE_MESSAGE_BOX_CONFIRM_TYPE.ERROR_OK)
							{
								RequestInitApi();
							}
							else
							{
								AcSingleton<AcGameManager>.Instance.QuitApplication();
							}
						});
				}
				return;
			}

			if (res.updateRecommended)
			{
				AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("새로운 버전이 있습니다.\\n업데이트 하시겠습니까?", "알림", 
					AcE_MESSAGE_BOX_TYPE.ERROR_YES_NO, (confirm) =>
					{
						if(confirm == AcE_MESSAGE_BOX_CONFIRM_TYPE.ERROR_OK)
						{
							// The step never calls End on this path, because the app opens the
							// store and quits.
							AcSingleton<AcGameManager>.Instance.OpenStore();
							AcSingleton<AcGameManager>.Instance.QuitApplication();
						}
						else
						{
							SetCDNPath();
						}
					});
			}
			else
			{
				SetCDNPath();
			}
		});
	}

	void SetCDNPath()
	{
		// In China the China URL is used directly, with no DNS lookup or ping.
		if (ApiConstants.IsLocationChina())
		{
			AcDownloadManager.Instance.SetCDNPath(initResult.assetDownloadUrlChn);
			AcSingleton<EventLogger>.Instance.LogInitSucceed();
			End();
		}
		else
		{
			try
			{
                // The host is cut from the AWS URL using the "//" and ".com" markers and then
                // resolved. A failed lookup falls into the catch below and uses the base URL.
                System.Net.IPHostEntry entry = System.Net.Dns.GetHostEntry(LocalizationDB.ParsingString(initResult.assetDownloadUrlAws, "//", ".com"));
                // An empty address list throws here and is handled by the same catch as a failed
                // lookup.
                if (entry.AddressList[0] != null)
                {
					StartCoroutine(Ping(entry.AddressList[0].ToString()));
				}
                else
				{
					//Glocal - Base
					AcDownloadManager.Instance.SetCDNPath(initResult.assetDownloadUrlBase);
					AcSingleton<EventLogger>.Instance.LogInitSucceed();
					End();
				}
			}
			catch (System.Exception e)
			{
				AcLogger.LogError("[CDN PingCheck] not found host = {0}", e.Message);
				//Glocal - Base

				AcDownloadManager.Instance.SetCDNPath(initResult.assetDownloadUrlBase);
				AcSingleton<EventLogger>.Instance.LogInitSucceed();
				End();
			}
		}
	}

	/// <summary>
	/// Polls the ping every 0.05 s and gives up after 2 s. AWS is chosen only if the ping finished
	/// in time and p.time is 10 or less. For example, a time of 8 picks AWS, while 25 or a timeout
	/// picks the base URL.
	/// </summary>
	IEnumerator Ping(string address)
	{
		WaitForSeconds waitDuration = new WaitForSeconds(0.05f);
		Ping p = new Ping(address);
		var startTime = DateTime.Now;
		bool tiemout = false;

		while (!p.isDone)
		{
			if ((DateTime.Now - startTime).TotalSeconds > 2)
			{
                AcLogger.DebugHighlight("[CDN Path] Timeout ping check, change the default address to UrlBase.");
				tiemout = true;
				break;
			}
			yield return waitDuration;
		}

		AcDownloadManager.Instance.SetCDNPath(tiemout || p.time > 10 ? initResult.assetDownloadUrlBase : initResult.assetDownloadUrlAws);
		AcSingleton<EventLogger>.Instance.LogInitSucceed();
		End();
	}
}
