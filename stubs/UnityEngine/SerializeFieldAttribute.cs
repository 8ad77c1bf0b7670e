// Stand-in for UnityEngine.SerializeFieldAttribute (Unity engine): an editor mark that does nothing here.
using System;

namespace UnityEngine
{
	public sealed class SerializeFieldAttribute : Attribute
	{
	}
}
