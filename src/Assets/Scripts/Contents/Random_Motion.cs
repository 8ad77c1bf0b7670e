/*
 * On entering the state machine, sets integer parameter ParamID to a random value. The integer
 * Random.Range excludes max, so min 0 and max 3 give 0, 1 or 2.
 */
using UnityEngine;

public class Random_Motion : StateMachineBehaviour {

	public string ParamID;
	public int min;
	public int max;
	
	public override void OnStateMachineEnter(Animator anim, int hash)
	{
		anim.SetInteger(this.ParamID, Random.Range(this.min, this.max));
	}
}
