// Stand-in for Naninovel.ScriptPlayer (Naninovel service): plays a script, one line a frame from the frame after
// playback starts, running each "@" line's command that the game defines (Command); the other lines, and the commands
// only Naninovel defines (@back, @char...), do nothing. Playing returns once playback has started, as Naninovel's does.
using System.Collections;
using System.Threading.Tasks;
using UnityEngine;

namespace Naninovel
{
	public class ScriptPlayer
	{
		private class Playback : MonoBehaviour
		{
		}

		private readonly Playback _playback;
		private Coroutine _playing;

		public Script PlayedScript { get; private set; }

		internal ScriptPlayer(GameObject root)
		{
			_playback = root.AddComponent<Playback>();
		}

		public Task PreloadAndPlayAsync(Script script)
		{
			Stop();
			PlayedScript = script;
			_playing = _playback.StartCoroutine(Play(script));
			return Task.CompletedTask;
		}

		private IEnumerator Play(Script script)
		{
			foreach (string line in script.Lines)
			{
				yield return null;
				Command command = Command.FromLine(line);
				if (command == null)
					continue;
				Task executing = command.ExecuteAsync();
				while (!executing.IsCompleted)
					yield return null;
			}
			_playing = null;
		}

		internal void Stop()
		{
			_playback.StopCoroutine(_playing);
			_playing = null;
			PlayedScript = null;
		}
	}
}
