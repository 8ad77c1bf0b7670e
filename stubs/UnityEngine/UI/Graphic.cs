// Stand-in for UnityEngine.UI.Graphic (Unity engine UI): holds its colour and material (with none set, a default UI
// material of its own, as Unity's default graphic material stands in); draws nothing.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;

		Material _material;

		public Material material
		{
			get { return _material ?? (_material = new Material(Shader.Find("UI/Default"))); }
			set { _material = value; }
		}
	}
}
