/*
 * Plays audioClip on each touch. The AudioSource is added at the first enable and reused after
 * re-enables, and playOnAwake is turned off so nothing plays on its own.
 */
using UnityEngine;

public class PlayAudioOnTouchSansCafe : Touchable
{
    public AudioClip audioClip = null;
    AudioSource audioSource = null;

    // Use this for initialization
    protected void OnEnable()
    {
        base.OnEnable();
        if (audioSource == null)
            audioSource = this.gameObject.AddComponent<AudioSource>(); 
        audioSource.playOnAwake = false;
    }

    public override void OnTouch()
    {
        audioSource.clip = audioClip;
        audioSource.Play();
    }

}
