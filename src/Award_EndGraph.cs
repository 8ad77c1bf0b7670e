/*
 * Fills a bar graph and counts up a vote label for one award each time the object is enabled, then
 * reveals an ordinal rank label. OnEnable sets the rank text from champ_award, shrinks the graph
 * to zero width and starts graphanimation. OnDisable resets the count label to 0.
 */
using UnityEngine;
using System.Collections;

public class Award_EndGraph : MonoBehaviour {

	public int award_number;
   	public float speed;

    float vote;
	public int vote_fin;
	float vote_per;

	Transform graph_tr;
	UILabel voteCount_label;
	UILabel rank_label;
	string rankward;

	void Awake () {		
		graph_tr = transform.Find ("graph");		
		GetComponent<UILabel>().SetFont_Force(LocalizationDB.googleFont);
		rank_label = transform.Find ("rank").GetComponent<UILabel>();
		rank_label.SetFont_Force(LocalizationDB.googleFont);
		voteCount_label = transform.Find ("value").GetComponent<UILabel>();
		voteCount_label.SetFont_Force(LocalizationDB.googleFont);
	}	

	void OnEnable () {
		switch (Lobby_Panel<Award_Master>.inst.champ_award [award_number]) {
		case 1:
			rank_label.text = "1st";
			break;
		case 2:
			rank_label.text = "2nd";
			break;
		case 3:
			rank_label.text = "3rd";
			break;
		default:
			rank_label.text = Lobby_Panel<Award_Master>.inst.champ_award [award_number].ToString () + "th";
			break;
		}

		graph_tr.localScale = new Vector3 (0f, 1, 1);
		StartCoroutine ("graphanimation");
	}

	void OnDisable(){
		vote = 0;
		voteCount_label.text = "0";
	}

	IEnumerator graphanimation(){
		vote = Lobby_Panel<Award_Master>.inst.champ_vote [award_number];
		// A vote of 500000 fills the bar exactly; 250000 gives vote_per 50 and a target x-scale of
		// 0.5.
		vote_per = (vote / 500000f) * 100;

		float current = graph_tr.localScale.x;
		float target = vote_per * 0.01f;
		float offset = (target - current) / speed;

		float target_vote = vote;
		float current_vote = 0.0f;
		// Bar and count share the same speed, so both reach their targets after about speed
		// seconds.
		float offset_vote = (target_vote - current_vote) / speed;
		while (current < target) {
			current += offset * Time.deltaTime;
			graph_tr.localScale = new Vector3 (current, 1, 1);
			// For votes above 500000 the scale is held at full width.
			if (current > 1f) {
				graph_tr.localScale = Vector3.one;
			}

			current_vote += offset_vote * Time.deltaTime;
			vote_fin = (int)current_vote;
			voteCount_label.text = StringUtil.GetNumberToDigit (vote_fin);
			yield return null;
		}

		current = target;

		current_vote = target_vote;
		voteCount_label.text = current_vote.ToString("#,###");
		rank_label.gameObject.SetActive (true);
	}
}
