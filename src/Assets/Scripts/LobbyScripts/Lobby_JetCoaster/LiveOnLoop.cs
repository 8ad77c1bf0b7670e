using UnityEngine;

public class LiveOnLoop : StateMachineBehaviour
{
	int loopCount;

	private const int MAX_LOOP = 2;

	/// <summary>
	/// Entering - reset variables
	/// </summary>
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{

		// we only want to loop 2 times, so if loop count equal to or greater than 2, then switch from valid animator
		if(loopCount >= MAX_LOOP)
		{
			animator.enabled = false;
			loopCount = 0;
		}

	}



	/// <summary>
	/// When completed, increases loop by 1
	/// </summary>
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		loopCount++;
	}
}
