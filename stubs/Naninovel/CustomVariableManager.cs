// Stand-in for Naninovel.CustomVariableManager (Naninovel service): the script variables; local ones reset per story.
using System.Collections.Generic;

namespace Naninovel
{
	public class CustomVariableManager
	{
		private readonly Dictionary<string, string> _localVariables = new Dictionary<string, string>();

		public void ResetLocalVariables()
		{
			_localVariables.Clear();
		}
	}
}
