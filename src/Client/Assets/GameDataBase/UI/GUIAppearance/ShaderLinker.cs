using UnityEngine;

// 에셋번들에서 읽은 Live2D 드로어블의 머티리얼 셰이더를 현재 빌드의 셰이더로 다시 연결한다.
public class ShaderLinker : MonoBehaviour
{
	void Start()
	{
		foreach (Renderer drawable in GetComponentsInChildren<Renderer>(true))
		{
			if (drawable.material != null && drawable.material.shader != null)
			{
				drawable.material.shader = Shader.Find(drawable.material.shader.name);
			}
		}
	}
}
