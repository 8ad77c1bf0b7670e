// Stand-in for Naninovel.CameraManager (Naninovel service): the engine's scene camera and UI camera, made under the
// engine's root object.
using UnityEngine;

namespace Naninovel
{
	public class CameraManager
	{
		public Camera Camera { get; private set; }
		public Camera UICamera { get; private set; }

		internal CameraManager(GameObject root)
		{
			Camera = CreateCamera(root, "MainCamera");
			UICamera = CreateCamera(root, "UICamera");
		}

		private static Camera CreateCamera(GameObject root, string name)
		{
			var go = new GameObject(name);
			go.transform.SetParent(root.transform, false);
			return go.AddComponent<Camera>();
		}
	}
}
