/*
 * Keeps a label showing the award panel's current day, writing the numbers 1 through 10 each frame
 * and leaving the text unchanged for any other value. On disable it resets both the shared day and
 * the label to 1.
 */
using UnityEngine;

public class Award_Days : MonoBehaviour {
	UILabel days;

    void Awake(){
        days = gameObject.GetComponent<UILabel>();
        days.SetFont_Force(LocalizationDB.googleFont);
    }

    void OnDisable(){
		Lobby_Panel<Award_Master>.inst.days = 1;
        days.text = "1";
    }

	void Update () {	
		switch (Lobby_Panel<Award_Master> .inst.days) {
		case 1:
			days.text = "1";
			break;
		case 2:
			days.text = "2";
			break;
		case 3:
			days.text = "3";
			break;
		case 4:
			days.text = "4";
			break;
		case 5:
			days.text = "5";
			break;
		case 6:
			days.text = "6";
			break;
		case 7:
			days.text = "7";
			break;
		case 8:
			days.text = "8";
			break;
		case 9:
			days.text = "9";
			break;
		case 10:
			days.text = "10";
			break;
		}
	}
}
