// Stand-in for Naninovel.Script (Naninovel): a story script made from its name and text, one line a non-blank line.
using System.Collections.Generic;

namespace Naninovel
{
	public class Script
	{
		public string Name { get; private set; }
		public List<string> Lines { get; private set; }

		public Script(string name, string text)
		{
			Name = name;
			Lines = new List<string>();
			if (text == null)
				return;
			foreach (var line in text.Split('\n'))
			{
				if (line.Trim().Length > 0)
					Lines.Add(line.TrimEnd('\r'));
			}
		}
	}
}
