// Stand-in for Naninovel.CommandAliasAttribute (Naninovel): the name a script's "@" line calls a command by.
using System;

namespace Naninovel
{
	[AttributeUsage(AttributeTargets.Class)]
	public class CommandAliasAttribute : Attribute
	{
		public string Alias { get; private set; }

		public CommandAliasAttribute(string alias)
		{
			Alias = alias;
		}
	}
}
