// Stand-in for Naninovel.ScriptAsset (Naninovel): a .nani script as a loaded asset, its name and text.
namespace Naninovel
{
	public class ScriptAsset : UnityEngine.Object
	{
		public string ScriptText;
	}
}
