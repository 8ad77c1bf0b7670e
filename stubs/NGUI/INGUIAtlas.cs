// Stand-in for NGUI's INGUIAtlas: what a sprite atlas answers (its texture, the names of its sprites, one sprite's place).
using System.Collections.Generic;

public interface INGUIAtlas
{
	List<string> GetListOfSprites(string match);

	ArchSprite GetArchSprite(string spriteName);

	UnityEngine.Texture texture { get; }

	UISpriteData GetSprite(string name);
}
