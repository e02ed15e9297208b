/*
 * Looks up an AudioSource and an AudioBank at Start. A touch plays clip on the source with a pitch
 * randomized between 0.8 and 1.2, or through the bank when there is no source.
 */
using UnityEngine;

public class PlayAudioTouch : Touchable
{
    [HideInInspector]
    public AudioClip clip = null;
    protected AudioSource pAudio;
    protected AudioBank pBank;

    public void Start()
    {
        pAudio = GetComponent<AudioSource>();
        pBank = GetComponent<AudioBank>();
    }

    public override void OnTouch()
    {
        if (pAudio != null)
        {
            pAudio.clip = clip;
            audio.pitch = Random.Range(0.8f,1.2f);
            pAudio.Play();
        }
        else if (pBank != null)
        {
            pBank.PlayAudioClip(clip);
        }
    }
}
