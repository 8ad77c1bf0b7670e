/*
 * Component with empty Start and Update, so attaching it changes nothing.
 */
using UnityEngine;
using Live2D.Cubism.Core;
using Live2D.Cubism.Framework;
using Live2D.Cubism.Rendering;

public class Live2D_Parts_SetActive : MonoBehaviour
{
	void Start()
	{

	}

	void Update()
	{

	}
}
