// Stand-in for Naninovel.RuntimeInitializer (Naninovel): starts the engine; it is ready when the task returns.
using System.Threading.Tasks;

namespace Naninovel
{
	public static class RuntimeInitializer
	{
		public static Task InitializeAsync()
		{
			Engine.Initialize();
			return Task.CompletedTask;
		}
	}
}
