/*
 * Empty MonoBehaviour; its Start and Update do nothing.
 */
using BlackSurvival.Model;
using BlackSurvival.Model.Spectator;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SpectatorMapIcons : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
