using UnityEngine;
using Live2D.Cubism.Core;
using Live2D.Cubism.Framework;
using Live2D.Cubism.Framework.MouthMovement;
using Live2D.Cubism.Rendering;
using Live2D.Cubism.Framework.HarmonicMotion;
using Live2D.Cubism.Framework.Motion;

public class Live2D_Parts_SetActive : MonoBehaviour
{
	void Start()
	{

	}

	void Update()
	{

	}
}
