using UnityEngine;

/// <summary>
/// Plays its sound when the item hits something; also called with null when a character takes it.
/// </summary>
public class SoundOnColliderEnter : MonoBehaviour
{
	[Tooltip("Son joue a chaque collision")]
	public AudioClip sound;

	public void OnCollisionEnter2D(Collision2D coll)
	{
		if (sound == null)
			return;

		// A bank on the item wins over a plain AudioSource, which is added when missing.
		AudioBank pBank = GetComponent<AudioBank>();
		if (pBank != null)
		{
			pBank.PlayAudioClip(sound);
			return;
		}
		AudioSource pAudio = GetComponent<AudioSource>();
		if (pAudio == null)
			pAudio = gameObject.AddComponent<AudioSource>();
		pAudio.clip = sound;
		pAudio.Play();
	}
}
