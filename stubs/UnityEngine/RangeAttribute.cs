// Stand-in for UnityEngine.RangeAttribute (Unity engine): an inspector mark that does nothing here.
using System;

namespace UnityEngine
{
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}
}
