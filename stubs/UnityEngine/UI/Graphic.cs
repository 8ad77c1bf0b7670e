// Stand-in for UnityEngine.UI.Graphic (Unity engine UI): holds its colour and material; draws nothing.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		public Material material;
	}
}
