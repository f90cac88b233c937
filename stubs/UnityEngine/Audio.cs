// Stand-in for the Unity engine: audio clips are blank placeholders with a name, and a source keeps the names of what it plays.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		// The names of the clips played, for the host to print
		public static List<string> played = new List<string>();

		public AudioClip clip;
		public bool loop;

		public void PlayOneShot(AudioClip clip)
		{
			played.Add(clip.name);
		}

		public void Play()
		{
			played.Add(this.clip.name);
		}

		// Nothing is heard, so nothing goes on to stop
		public void Stop()
		{
		}
	}
}
