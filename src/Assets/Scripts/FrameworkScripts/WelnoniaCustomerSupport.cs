using UnityEngine;

public class WelnoniaCustomerSupport : SingletonMonoBehaviour<WelnoniaCustomerSupport>
{
	const int		game_id = 0;
	const string	secret = "YOUR_SECRET_KEY";

	public void OpenWebPage(string NickName, string userNumber)
	{
		Dianhun.DianhunServiceData dianhunServiceData = new Dianhun.DianhunServiceData();

		dianhunServiceData.AreaID	= "1";
		dianhunServiceData.GameID 	= game_id;
		dianhunServiceData.Level 	= 1;
		dianhunServiceData.NickName = NickName;
		dianhunServiceData.UserID 	= userNumber;
		dianhunServiceData.SecretKey = secret;
		AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);
		Dianhun.DianhunService.GetWebViewContentUrl (dianhunServiceData, (bool isSuccess, string url) =>
			{
				AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
				if(isSuccess)
				{
					ShowBrowser(url);
				}
				else
				{
					AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(url, LocalizationDB.Dynamic("실패"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
				}
			}
		);
	}

	private void ShowBrowser(string url)
	{
		AcLogger.Log("[WelnoniaCustomerSupport] ShowBrowser ");
		#if UNITY_EDITOR
		// For editor testing
		Application.OpenURL(url);
		#else
		// For deploying onto devices
		Application.OpenURL(url);
		#endif
	}
}
