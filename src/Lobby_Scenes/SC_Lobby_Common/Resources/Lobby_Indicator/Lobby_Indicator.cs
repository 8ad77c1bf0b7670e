/*
 * Walks a new user through a set of buttons with an arrow. Awake resolves transformPaths under the
 * UI camera, registers OnClick on each button it finds and adds that button to buttonsList. Play
 * points the arrow at the first button, and each click moves it to the next one. After the last
 * click, Finish marks the user as old and hides the indicator.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Lobby_Indicator : MonoBehaviour
{
	public string[] transformPaths;

	private UICamera uiCamera;
	private List<UIWidget> arrowTransformList;
	public List<ArchTweenButton> buttonsList;
	private GameObject arrow;
	private int index;

	void Awake()
	{
		uiCamera = FindObjectOfType<UICamera>();

		arrow = transform.Find("Arrow").gameObject;
		index = 0;

		arrowTransformList = new List<UIWidget>();

		for(int i = 0; i < transformPaths.Length; i++)
		{
			Transform transform = uiCamera.transform.Find(transformPaths[i]);
			if(transform != null)
			{
				arrowTransformList.Add(transform.GetComponent<UIWidget>());
			}
		}

		foreach(UIWidget widget in arrowTransformList)
		{
			ArchTweenButton button = widget.GetComponent<ArchTweenButton>();
			if(button == null) continue;

			button.AddClickCallback(new EventDelegate(OnClick));
			buttonsList.Add(button);
		}

		// Remove runs for any button that raises ArchTweenButton.handler; a null button, or one
		// not in buttonsList, ends the guide.
		ArchTweenButton.handler.Add(Remove);
	}

	public void OnDisable()
	{
		ArchTweenButton.handler.Remove(Remove);
	}

	public void Play()
	{
		if(buttonsList != null && buttonsList.Count > 0)
		{
			arrow.SetActive(true);
			LocateArrow(buttonsList[0].transform);
		}
	}

	void LocateArrow(Transform button)
	{
		UIWidget widget = button.GetComponent<UIWidget>();
		float height = 0f;

		if(widget != null)
		{
			// Lifts the arrow above the button by the widget width divided by 360, in world units;
			// a widget 180 wide lifts it 0.5.
			height = widget.width / 360f;
		}
		
		arrow.transform.position = new Vector2(button.position.x, button.position.y + height);
	}

	public void OnClick()
	{
		index++;

		if(index < buttonsList.Count)
		{
			LocateArrow(buttonsList[index].transform);	
		}
		else
		{
			Finish();
		}
	}

	void Remove(ArchTweenButton button)
	{
		if(button != null && buttonsList != null && buttonsList.Exists(x => x.transform == button.transform))
		{
			//do nothing
		}
		else
		{
			Finish();
		}
	}

	void Finish()
	{
		if (gameObject.activeSelf)
		{
			AcSingleton<AcUserConfig>.Instance.SetOldUser(true);			
			gameObject.SetActive(false);
		}
	}
}
