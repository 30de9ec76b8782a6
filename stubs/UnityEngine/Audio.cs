// Stand-in for the Unity engine: sound. Nothing is heard: AudioSource notes the names of the clips
// it starts, for the host to read and clear.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public static readonly List<string> played = new List<string> ();
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
			played.Add (clip.name);
		}

		public void Stop ()
		{
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip clip)
		{
			played.Add (clip.name);
		}
	}
}
