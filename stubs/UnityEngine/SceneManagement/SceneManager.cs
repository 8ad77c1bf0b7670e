// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity engine): records the active scene; a load (done at the
// next frame) destroys the objects not kept by DontDestroyOnLoad and raises sceneLoaded so the host builds the scene.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static List<string> buildSceneNames = new List<string>();
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		static Scene? _active;
		static int? _next;
		static AsyncOperation _operation;

		static Scene Make(int index) { return new Scene(index, index >= 0 && index < buildSceneNames.Count ? buildSceneNames[index] : ""); }

		public static Scene GetActiveScene()
		{
			return _active ?? Make(0);
		}

		public static void LoadScene(int sceneBuildIndex) { LoadSceneAsync(sceneBuildIndex); }
		public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(buildSceneNames.IndexOf(sceneName)); }

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			_next = sceneBuildIndex;
			return _operation = new AsyncOperation();
		}

		internal static void LoadPending()
		{
			if (_next == null || !_operation.allowSceneActivation) return;
			foreach (GameObject go in GameObject._all.Where(g => g.transform.parent == null && !g._dontDestroy).ToList()) go.DestroyNow();
			_active = Make(_next.Value);
			_next = null;
			sceneLoaded?.Invoke(_active.Value, LoadSceneMode.Single);
			_operation.Finish();
		}

		internal static void Reset()
		{
			_next = null;
			_active = null;
			sceneLoaded = null;
		}
	}
}
