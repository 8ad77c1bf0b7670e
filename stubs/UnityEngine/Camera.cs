// Stand-in for UnityEngine.Camera (Unity engine): an orthographic camera of the screen's size that renders nothing;
// Camera.main is the first enabled one tagged "MainCamera".
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main { get { return allCameras.FirstOrDefault(c => c.CompareTag("MainCamera")); } }
		public static Camera[] allCameras { get { return FindObjectsOfType<Camera>(); } }

		public int cullingMask { get; set; } = -1;
		public float orthographicSize { get; set; } = 1f;
		public RenderTexture targetTexture { get; set; }
		public Rect pixelRect { get { return new Rect(0f, 0f, Screen.width, Screen.height); } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public void Render() { }

		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
		public Vector3 ViewportToScreenPoint(Vector3 p) { return new Vector3(p.x * Screen.width, p.y * Screen.height, p.z); }

		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			return transform.position + new Vector3((p.x * 2f - 1f) * orthographicSize * aspect, (p.y * 2f - 1f) * orthographicSize, p.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3((d.x / (orthographicSize * aspect) + 1f) / 2f, (d.y / orthographicSize + 1f) / 2f, d.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
	}
}
