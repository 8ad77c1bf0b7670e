// Stand-in for Naninovel.ScriptPlayer (Naninovel service): plays a script. No story command runs here: playing
// makes the script the played one and returns once playback has started, as Naninovel's does.
using System.Threading.Tasks;

namespace Naninovel
{
	public class ScriptPlayer
	{
		public Script PlayedScript { get; private set; }

		public Task PreloadAndPlayAsync(Script script)
		{
			PlayedScript = script;
			return Task.CompletedTask;
		}

		internal void Stop()
		{
			PlayedScript = null;
		}
	}
}
