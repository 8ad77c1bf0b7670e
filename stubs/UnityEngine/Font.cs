// Stand-in for UnityEngine.Font (Unity engine): a font placeholder; nothing rebuilds its texture here.
using System;

namespace UnityEngine
{
	public class Font : Object
	{
		public static event Action<Font> textureRebuilt;
	}
}
