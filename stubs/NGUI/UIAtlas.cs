// Stand-in for NGUI's UIAtlas: an atlas component holding sprite names (a loaded atlas is a blank one, no texture, no sprites).
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour, INGUIAtlas
{
	public List<string> spriteNames = new List<string>();

	public List<string> GetListOfSprites(string match)
	{
		return spriteNames.FindAll(n => string.IsNullOrEmpty(match) || n.StartsWith(match));
	}

	public ArchSprite GetArchSprite(string spriteName) { return new ArchSprite(this, spriteName); }

	public Texture texture { get; set; }

	public UISpriteData GetSprite(string name)
	{
		return spriteNames.Contains(name) ? new UISpriteData { name = name } : null;
	}
}
