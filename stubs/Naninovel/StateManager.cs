// Stand-in for Naninovel.StateManager (Naninovel service): resets the engine's state, then runs the given task.
using System;
using System.Threading.Tasks;

namespace Naninovel
{
	public class StateManager
	{
		public async Task ResetStateAsync(Func<Task> afterReset)
		{
			Engine.GetService<ScriptPlayer>().Stop();
			Engine.GetService<CustomVariableManager>().ResetLocalVariables();
			await afterReset();
		}
	}
}
