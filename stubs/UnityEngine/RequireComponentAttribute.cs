// Stand-in for UnityEngine.RequireComponentAttribute (Unity engine): an editor mark that does nothing here.
using System;

namespace UnityEngine
{
	public sealed class RequireComponentAttribute : Attribute
	{
		public RequireComponentAttribute(Type requiredComponent) { }
	}
}
