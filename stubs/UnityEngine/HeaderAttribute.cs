// Stand-in for UnityEngine.HeaderAttribute (Unity engine): an inspector mark that does nothing here.
using System;

namespace UnityEngine
{
	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}
}
