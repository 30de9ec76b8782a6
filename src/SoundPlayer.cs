using UnityEngine;

/// <summary>
/// Plays the scene's clips by name: once, or looping for as long as PlayLoopSound is called every
/// frame.
/// </summary>
public class SoundPlayer : MonoBehaviour
{
	public static SoundPlayer instance;
	public AudioClip[] clips;
	private AudioSource source;
	private AudioSource loopSource;
	private bool loopCalled;

	void Awake ()
	{
		instance = this;
		source = gameObject.AddComponent<AudioSource> ();
		loopSource = gameObject.AddComponent<AudioSource> ();
		loopSource.loop = true;
	}

	public static void PlaySound (string name)
	{
		instance.source.PlayOneShot (instance.GetClip (name));
	}

	public void PlayLoopSound (string name)
	{
		loopCalled = true;
		AudioClip clip = GetClip (name);
		if (!loopSource.isPlaying || loopSource.clip != clip) {
			loopSource.clip = clip;
			loopSource.Play ();
		}
	}

	// A frame without PlayLoopSound stops the loop.
	void LateUpdate ()
	{
		if (!loopCalled && loopSource.isPlaying)
			loopSource.Stop ();
		loopCalled = false;
	}

	AudioClip GetClip (string name)
	{
		foreach (AudioClip clip in clips) {
			if (clip.name == name)
				return clip;
		}
		return null;
	}
}
