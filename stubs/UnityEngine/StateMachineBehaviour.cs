// Stand-in for UnityEngine.StateMachineBehaviour (Unity engine): the callbacks of an animator state; no state machine
// runs here to call them.
namespace UnityEngine
{
	public abstract class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
	}
}
