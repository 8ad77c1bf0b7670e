// Stand-in for UnityEngine.Serialization.FormerlySerializedAsAttribute (Unity engine): a mark that does nothing here.
using System;

namespace UnityEngine.Serialization
{
	public sealed class FormerlySerializedAsAttribute : Attribute
	{
		public FormerlySerializedAsAttribute(string oldName) { }
	}
}
