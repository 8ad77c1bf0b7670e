// Stand-in for UnityEngine.ExecuteInEditModeAttribute (Unity engine): an editor mark that does nothing here.
using System;

namespace UnityEngine
{
	public sealed class ExecuteInEditModeAttribute : Attribute
	{
	}
}
