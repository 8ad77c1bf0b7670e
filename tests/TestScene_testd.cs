using System;
using ScenarioUI;
using UnityEngine;

// The objects a scene file holds for these tests, by the names the game's code finds them under.
static class TestScene_testd
{
	public static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject child = new GameObject(name);
		if (parent != null)
			child.transform.SetParent(parent.transform);
		foreach (Type component in components)
			child.AddComponent(component);
		return child;
	}

	// A story scene's scenario object: the manager under its scene root, with the UIs its methods drive.
	public static GameObject ScenarioObject()
	{
		GameObject root = Child(null, "Story");
		root.SetActive(false);
		GameObject holder = Child(root, "ScenarioManager");
		Child(holder, "ImgPool", typeof(ScreenCapture));
		Child(Child(holder, "Fog", typeof(FogUI), typeof(UIPanel)), "Spr_Fog", typeof(UISprite));
		GameObject fade = Child(holder, "Fade", typeof(FadeUI));
		foreach (string sprite in new[] { "Spr_Fade", "Spr_EyeUpper", "Spr_EyeLower" })
			Child(fade, sprite, typeof(UISprite));
		GameObject choices = Child(holder, "Choices", typeof(ChoiceUI));
		foreach (string select in new[] { "Select_01", "Select_02", "Select_03" })
			Child(Child(choices, select, typeof(UIWidget)), "Label_Name", typeof(UILabel));
		Talk(Child(holder, "Conversation", typeof(ConversationUI), typeof(UIPanel)), "Spr_NameLine", "Spr_Arrow");
		Talk(Child(holder, "Dialogue", typeof(DialogueUI), typeof(UIPanel)), "Spr_CharProfile");
		Child(holder.transform.Find("Dialogue").gameObject, "Tex_CharProfile", typeof(UITexture));
		root.SetActive(true);
		return holder;
	}

	static void Talk(GameObject box, params string[] sprites)
	{
		Child(box, "Label_Name", typeof(UILabel));
		foreach (string sprite in sprites)
			Child(box, sprite, typeof(UISprite));
		Child(Child(box, "Scroll View"), "Label_Text", typeof(UILabel), typeof(TypewriterEffect));
	}
}
