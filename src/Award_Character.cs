/*
 * Animates one award entry's vote count day by day and stops it once the count passes the entry's
 * final total. SetData must run first: it reads the final total from element 10 of that index's
 * vote result, takes the entry's own per-day array when the object's name matches the first award
 * and the shared kingvote array otherwise, and reads the duration. startvote then runs votestart
 * for days 1 to 10, each counting from vote[days-1] to vote[days]. stopcount fixes the label at
 * the final total, records it with SetVote, and for the first award schedules the end animation.
 */
using UnityEngine;
using System.Collections;

public class Award_Character : MonoBehaviour {
    private int idx;        
    private int[] vote;   
    private float duration;    
    [Range(0f, 1f)]
    public float fill;  
    private UITexture tex;  
    private float myvote;  
    public int days;

    void Awake() {
        tex = gameObject.GetComponent<UITexture> ();
    }

    public void SetData(int idx){
        this.idx = idx;
        switch (this.idx) {
        case 0:
            myvote = Lobby_Panel<Award_Master>.inst.GetVoteResult (0) [10];
            break;
        case 1:
            myvote = Lobby_Panel<Award_Master>.inst.GetVoteResult (1) [10];
            break;
        case 2:
            myvote = Lobby_Panel<Award_Master>.inst.GetVoteResult (2) [10];
            break;
        }

        if (Lobby_Panel<Award_Master>.inst.IsEqualFor1stAwardObjName (name)) {
			vote = Lobby_Panel<Award_Master>.inst.GetVoteResult(this.idx).ToArray ();
        }else{
			vote = Lobby_Panel<Award_Master>.inst.kingvote;
        }
        duration = Lobby_Panel<Award_Master>.inst.duration;
    }

    IEnumerator votestart(int day){
        days = day;

        float current = vote[days - 1];
        float target = vote[days];
        // offset is a per-second rate that covers one day's gap in duration seconds; with
        // vote[0]=100, vote[1]=400 and duration 2 it is 150 per second.
        float offset = (target - current) / duration;

        while (current < target) {
            current += offset * Time.deltaTime;
            Lobby_Panel<Award_Master>.inst.UpdateAwardVoteLabel(idx,(int)current);
            // Passing myvote ends the whole run through stopcount, whichever day is showing.
            if (current > myvote) {
                StopAllCoroutines ();
                stopcount();
            }
            yield return null;
        }

        current = target;
        Lobby_Panel<Award_Master>.inst.UpdateAwardVoteLabel(idx,(int)current);       
        // The chain ends after day 10, so vote needs at least 11 entries.
        if (days < 10) {
            StartCoroutine (votestart (days + 1));
        } 
    }

    public void stopcount(){
        StopAllCoroutines ();
		if (!Lobby_Panel<Award_Master>.inst.IsEqualFor1stAwardObjName (name)) {
            tex.color = new Color32(0x3d, 0x3d, 0x3d, 0xff);
            AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.WAITROOM_STAMP);
        }
        Lobby_Panel<Award_Master>.inst.UpdateAwardVoteLabel_Simple (idx, myvote.ToString ());
		switch (idx) {
		case 0:
			Lobby_Panel<Award_Master>.inst.SetVote (0, (int)myvote);
			break;
		case 1:
			Lobby_Panel<Award_Master>.inst.SetVote (1, (int)myvote);
			break;
		case 2:
			Lobby_Panel<Award_Master>.inst.SetVote (2, (int)myvote);
			break;
		}
        if (Lobby_Panel<Award_Master>.inst.IsEqualFor1stAwardObjName(name)) {
            StartCoroutine("voteresult");
        }
    }


    IEnumerator voteresult(){
        yield return new WaitForSeconds(3f);

        if (AcSingleton<AcSoundManager>.Instance != null)
        {
            AcSingleton<AcSoundManager>.Instance.StopBgm();
            AcSingleton<AcSoundManager>.Instance.StopFx();
            AcSingleton<AcSoundManager>.Instance.StopHeartBeatFx();
        }

        Lobby_Panel<Award_Master>.inst.PlayAnimation("End");
    }

    public void startvote(){
        StartCoroutine(votestart(1));
    }

    void OnDisable(){
        days = 1;
    }

    void Update() {
        tex.fillAmount = fill;
    }
}
