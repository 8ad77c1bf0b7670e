// Stand-in for Naninovel.Command (Naninovel): a script command. A script's "@name" line runs the command class of that
// name (its CommandAlias, else its class name, either case) that the game defines; a line naming none does nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Naninovel
{
	public abstract class Command
	{
		static Dictionary<string, Type> _commands;

		public abstract Task ExecuteAsync();

		internal static Command FromLine(string line)
		{
			string text = line.Trim();
			if (!text.StartsWith("@"))
				return null;
			if (_commands == null)
			{
				string naninovel = typeof(Command).Assembly.GetName().Name;
				_commands = AppDomain.CurrentDomain.GetAssemblies()
					.Where(a => !a.IsDynamic && a.GetReferencedAssemblies().Any(r => r.Name == naninovel))
					.SelectMany(a => a.GetTypes()).Where(t => t.IsSubclassOf(typeof(Command)) && !t.IsAbstract)
					.ToDictionary(t => t.GetCustomAttribute<CommandAliasAttribute>()?.Alias ?? t.Name, t => t, StringComparer.OrdinalIgnoreCase);
			}
			Type type;
			return _commands.TryGetValue(text.Substring(1).Split(' ', '\t')[0], out type) ? (Command)Activator.CreateInstance(type) : null;
		}
	}
}
