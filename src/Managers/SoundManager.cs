using System.Collections;
using UnityEngine;

namespace Managers
{
	/// <summary>
	/// Plays the level's clips on its AudioSource and tells the level script when one has played.
	/// </summary>
	public class SoundManager : MonoBehaviour {
		public static SoundManager instance;
		public AudioClip[] clips;

		void Awake()
		{
			instance=this;
		}
		public void PlaySound(int clip)
		{
			AudioSource source=GetComponent<AudioSource>();
			source.clip=clips[clip];
			source.Play();
			StartCoroutine(AfterSound(clips[clip].length));
		}
		IEnumerator AfterSound(float length)
		{
			yield return new WaitForSeconds(length);
			LevelManager.instance.levelBehaviours.AfterSoundPlayed();
		}
	}
}
