/*
 * Captures the main camera into a width × height image after the frame finishes rendering, and
 * shows it on a UITexture through the Arch_Noise shader. The previous capture's material and
 * texture are tracked so they can be released on the next call.
 */
using UnityEngine;
using System.Collections;

public class ScreenCapture : MonoBehaviour
{
	public int width;
	public int height;

	private Material lastMat;
	private Texture2D lastTex;
	private UITexture lastTarget;

	public void Capture(UITexture texture)
	{
		StartCoroutine(RenderToTexture(texture));
	}

	private IEnumerator RenderToTexture(UITexture texture)
	{
		// Waiting for the end of the frame ensures the frame has finished rendering before the
		// capture.
		yield return new WaitForEndOfFrame();

		RenderTexture renTexture = new RenderTexture(width, height, 24);
		Texture2D sumTex = new UnityEngine.Texture2D(width, height, TextureFormat.RGB24, false);

		Camera.main.targetTexture = renTexture;

		Camera.main.Render();
		RenderTexture.active = renTexture;

		sumTex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		sumTex.Apply();

		Shader shader = Resources.Load("Shader/Arch_Noise") as Shader;
		Material mat = new Material(shader);
		mat.mainTexture = sumTex;
		texture.material = mat;
		// The previous material and texture are destroyed only if the previous target no longer
		// shows that material.
		if (lastMat != null && (lastTarget == null || lastTarget.material != lastMat))
		{
			Destroy(lastMat);
			Destroy(lastTex);
		}
		lastMat = mat;
		lastTex = sumTex;
		lastTarget = texture;

		// Restores the camera and active render target before the temporary render texture is
		// destroyed.
		RenderTexture.active = null;
		Camera.main.targetTexture = null;
		Destroy(renTexture);

		if (UIRoot.list.Count > 0)
		{
			Vector3 pos1 = UIRoot.list[0].transform.InverseTransformPoint(Camera.main.ViewportToWorldPoint(new Vector3(0, 0)));
			Vector3 pos2 = UIRoot.list[0].transform.InverseTransformPoint(Camera.main.ViewportToWorldPoint(new Vector3(1, 1))) - pos1;
			texture.SetDimensions((int)pos2.x, (int)pos2.y);
		}
		else
		{
			// Without a UI root the width is set to 1280 and the height keeps the capture's aspect
			// ratio: for a 1920×1080 capture, 1280 × 1080 / 1920 = 720.
			texture.SetDimensions(1280, 1280 * height / width);
		}
	}
}
