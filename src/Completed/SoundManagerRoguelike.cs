using UnityEngine;

namespace Completed
{
	public class SoundManagerRoguelike : MonoBehaviour
	{
		public AudioSource efxSource;
		public AudioSource musicSource;
		public float lowPitchRange = 0.95f;
		public float highPitchRange = 1.05f;

		public void PlaySingle (AudioClip clip)
		{
			efxSource.pitch = 1f;
			efxSource.clip = clip;
			efxSource.Play ();
		}

		/// <summary>
		/// Plays one of the clips, at a slightly random pitch, so that repeated sounds vary.
		/// </summary>
		public void RandomizeSfx (params AudioClip[] clips)
		{
			efxSource.pitch = Random.Range (lowPitchRange, highPitchRange);
			efxSource.clip = clips[Random.Range (0, clips.Length)];
			efxSource.Play ();
		}
	}
}
