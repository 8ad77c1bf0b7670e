// Stand-in for UnityEngine.HideInInspectorAttribute (Unity engine): an editor mark that does nothing here.
using System;

namespace UnityEngine
{
	public sealed class HideInInspectorAttribute : Attribute
	{
	}
}
