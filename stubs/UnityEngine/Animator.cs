// Stand-in for UnityEngine.Animator (Unity engine): keeps the state played and the parameters set; no controller
// layers or clips exist here, so a played state counts as finished at once.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> _params = new Dictionary<string, object>();
		string _state;

		// The events of the clip it plays as it comes alive (Unity's AnimationEvent): "Method@seconds ...", each sent to
		// the object's scripts that long after.
		public string clipEvents;

		internal void PlayClipEvents()
		{
			foreach (string[] e in (clipEvents ?? string.Empty).Split(' ').Where(x => x.Contains("@")).Select(x => x.Split('@')))
				foreach (MonoBehaviour mb in gameObject.GetComponents<MonoBehaviour>().Where(m => MonoBehaviour.Find(m.GetType(), e[0]) != null))
					mb.Invoke(e[0], float.Parse(e[1], System.Globalization.CultureInfo.InvariantCulture));
		}

		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public AnimatorControllerParameter[] parameters
		{
			get { return _params.Select(p => new AnimatorControllerParameter { name = p.Key }).ToArray(); }
		}

		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { _state = stateName; }
		public void PlayInFixedTime(string stateName) { _state = stateName; }
		public void CrossFade(string stateName, float normalizedTransitionDuration) { _state = stateName; }
		public void StopPlayback() { }
		public void Rebind() { _state = null; }
		public void SetLayerWeight(int layerIndex, float weight) { }
		public int GetLayerIndex(string layerName) { return -1; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(_state); }

		public void SetBool(string name, bool value) { _params[name] = value; }
		public void SetFloat(string name, float value) { _params[name] = value; }
		public void SetInteger(string name, int value) { _params[name] = value; }
		public void SetTrigger(string name) { _params[name] = true; }
		public void ResetTrigger(string name) { _params[name] = false; }
		public bool GetBool(string name) { return _params.TryGetValue(name, out object v) && v is bool b && b; }
	}
}
