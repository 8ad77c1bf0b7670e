/*
 * Plays a hacking animation on two Animators: the one on this object and the one on its "Hacking"
 * child, both cached in Awake. SetDeadStatus only stores a flag, and CheckDead later writes it to
 * both animators' "Dead" bool. A true flag sets the game mode back to PLAYING and, outside team
 * modes, triggers the game-lose effect. A false flag asks the socket to clear all passcodes.
 */
using UnityEngine;
using Live2D.Cubism.Core;
using Live2D.Cubism.Framework;
using Live2D.Cubism.Rendering;

public class CheckHackStatus : MonoBehaviour {

	Animator HackCam;
	Animator HackObj;
	Transform ThisTransform;

	private bool DeadStatus;

	void Awake()
	{
		ThisTransform = this.transform;
		HackCam = ThisTransform.GetComponent<Animator>();
		// If there is no child named "Hacking", Find returns null and this line throws.
		HackObj = ThisTransform.Find("Hacking").GetComponent<Animator>();
	}

	void CheckDead()
	{
		// Reads whatever flag SetDeadStatus stored last; before any call it is false.
		HackCam.SetBool("Dead", DeadStatus);
		HackObj.SetBool("Dead", DeadStatus);

		if (DeadStatus == true)
		{
			AcSingleton<AcGameManager>.Instance.p_modeStatus = AcE_GAME_MODE.PLAYING;
			
			if(PlayModeExtension.IsTeamMode(Ingame.inst.game.PlayMode) == false)
				Ingame_Panel<GameOverEffect>.inst.GameLose();
		}
		else
		{
			if(Ingame_Socket.Instance != null)
				Ingame_Socket.Instance.AllKillPassCode();
		}
	}

	public void SetDeadStatus(bool flag)
	{
		this.DeadStatus = flag;
	}

	void PasscodeEnter()
	{
		AcSingleton<AcGameManager>.Instance.p_modeStatus = AcE_GAME_MODE.PLAYING;
	
		if(Ingame_Socket.Instance != null)
			Ingame_Socket.Instance.HackScene(true);
	}

	void ChangeBackground()
	{

	}

	public void HideHackingAnimation()
	{
		AcLogger.Debug("[OnClick] Cancel hackin animation");
		HackCam.StopPlayback();
		HackObj.StopPlayback();
		// Deactivating the object stops its Update and any further animation events from this
		// component.
		this.gameObject.SetActive(false);
	}
}
