// Stand-in for UnityEngine.ContextMenuAttribute (Unity engine): an editor mark that does nothing here.
using System;

namespace UnityEngine
{
	public sealed class ContextMenuAttribute : Attribute
	{
		public ContextMenuAttribute(string itemName) { }
	}
}
