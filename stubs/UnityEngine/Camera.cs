// Stand-in for UnityEngine.Camera (Unity engine): an orthographic camera (one world unit is half the screen's height) that renders nothing;
// Camera.main is the first enabled one tagged "MainCamera".
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main { get { return allCameras.FirstOrDefault(c => c.tag == "MainCamera"); } }
		public static Camera[] allCameras { get { return FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); } }

		public int cullingMask { get; set; } = -1;
		public RenderTexture targetTexture { get; set; }
		public Rect pixelRect { get { return new Rect(0f, 0f, Screen.width, Screen.height); } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public void Render() { }

		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
		public Vector3 ViewportToScreenPoint(Vector3 p) { return new Vector3(p.x * Screen.width, p.y * Screen.height, p.z); }

		/// <summary>
		/// Ignores the camera's rotation, which Unity applies; viewport (1, 0.5) at aspect 16/9
		/// lands 1.78 units right of the camera, at its height.
		/// </summary>
		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			return transform.position + new Vector3((p.x * 2f - 1f) * aspect, p.y * 2f - 1f, p.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3((d.x / aspect + 1f) / 2f, (d.y + 1f) / 2f, d.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
	}
}
