/*
 * Reads a viewer id and a one-time token from the process command-line arguments and keeps them
 * for a session check. Init must run before LoginCheck, because LoginCheck builds its request URL
 * from whatever Init stored; if no argument matches, both values stay null.
 */
using System;
using BlackSurvival.Model;

public class AcDmmManager : AcSingleton<AcDmmManager>
{
    private string _viewerId = null;
    private string _onetimeToken = null;
    
    private const string VIWER_KEY = "/viewer_id=";
    private const string TOKEN_KEY = "/onetime_token=";

    public void Init()
    {
        var commandLine = Environment.GetCommandLineArgs();

        for (int i = 0; i < commandLine.Length; i++)
        {
            // An argument matches if it contains the key anywhere, and Replace strips every copy
            // of the key, so "/viewer_id=abc" yields "abc". A later matching argument overwrites
            // an earlier one.
            if(commandLine[i].Contains(VIWER_KEY))
            {
                _viewerId = commandLine[i].Replace(VIWER_KEY, "").Trim();
            }
            else if(commandLine[i].Contains(TOKEN_KEY))
            {
                _onetimeToken = commandLine[i].Replace(TOKEN_KEY, "").Trim();
            }
        }        
    }

    public void LoginCheck(Action callback = null)
    {
        var url = DmmApi.DmmSessionCheck(_viewerId, _onetimeToken);
        // The callback runs whether or not the request reports an error.
        RequestDelegate.request<object>(url, (err, res) => 
        {
            if(callback != null)
            {
                callback?.Invoke();
            }
        });
    }

    public string GetViewerId()
    {
        return _viewerId;
    }

    public string GetOnetimeToken()
    {
        return _onetimeToken;
    }
}
