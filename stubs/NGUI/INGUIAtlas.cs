// Stand-in for NGUI's INGUIAtlas: what a sprite atlas answers (the names of its sprites, a reference to one).
using System.Collections.Generic;

public interface INGUIAtlas
{
	List<string> GetListOfSprites(string match);

	ArchSprite GetArchSprite(string spriteName);
}
