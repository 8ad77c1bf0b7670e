// Stand-in for UnityEngine.SceneManagement.Scene (Unity engine): a scene of the build by index and name.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal Scene(int buildIndex, string name)
		{
			this.buildIndex = buildIndex;
			this.name = name;
		}

		public int buildIndex { get; }
		public string name { get; }
	}
}
