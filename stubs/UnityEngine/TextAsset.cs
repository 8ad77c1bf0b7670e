// Stand-in for UnityEngine.TextAsset (Unity engine): a text asset placeholder, blank unless made from text.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset() : this("") { }
		public TextAsset(string text) { this.text = text; }

		public string text { get; }
		public byte[] bytes { get { return Encoding.UTF8.GetBytes(text); } }
	}
}
