/*
 * Shows a random localized tip whose pool depends on the player's league. The tip refreshes on
 * enable and again every 30 seconds. Each key is built from a prefix, a league group folder and an
 * index.
 */
using UnityEngine;
using System.Text;
using BlackSurvival.Model;

public class LobbyUserGameTip  : MonoBehaviour
{
	public UILabel labelTitle;
	public UILabel labelContent;

	const string titlePath = "Tiptype/Title/";
	const string contentPath = "Tiptype/";
    const string tip = "Tip, ";
	const float coolTime = 30f;
	/// <summary>
	/// These counts are exclusive upper bounds for Random.Range(int, int), so mouseCount 9 gives
	/// indices 1 to 8.
	/// </summary>
	const int mouseCount = 9;
	const int rabbitCount = 13;
	const int herbivorousCount = 54;
	const int carnivorousCount = 105;

    public float Timer { get; set; }

    void Awake()
    {
    }

	void OnEnable()
	{
		UpdateTip ();
    }

	void Update()
	{
		Timer += Time.deltaTime;
		// UpdateTip resets Timer to zero, which starts the next 30-second wait.
		if (Timer > coolTime)
		{
			UpdateTip ();
		}
	}

	void UpdateTip()
	{
		Timer = 0f;
        string path = "Mouse/";
        var league = AcSingleton<AcPlayerInfo>.Instance.p_user.league;
        var index = 1;

		// The four groups cover leagues up to 4, 5 to 9, 10 to 24, and everything above.
		if ( league <= League.League_4) // 마우스
		{
			path = "Mouse/";
			index = UnityEngine.Random.Range(1, mouseCount);
        }
        else if( League.League_5 <= league && league <= League.League_9 )// 토끼
        {
            path = "Rabbit/";
            index = UnityEngine.Random.Range(1, rabbitCount);
        }
        else if (League.League_10 <= league && league <= League.League_24)// 초식동물
        {
            path = "Herbivorous/";
            index = UnityEngine.Random.Range(1, herbivorousCount);
        }
        else// 육식 동물 
        {
            path = "Carnivorous/";
            index = UnityEngine.Random.Range(1, carnivorousCount);
        }

        // For example, Mouse index 3 reads title key "Tiptype/Title/Mouse/3" and content key
        // "Tiptype/Mouse/3".
        labelTitle.text = tip + LocalizationDB.Dynamic(MakePath(titlePath, path, index)) ;
		labelContent.text = LocalizationDB.Dynamic(MakePath(contentPath, path, index));
    }

    public string MakePath(string pathType, string currentLeague, int index)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(pathType);
        sb.Append(currentLeague);
        sb.Append(index.ToString());

        return sb.ToString();
    }
};
