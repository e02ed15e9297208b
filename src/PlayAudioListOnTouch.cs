/*
 * Each touch sets the inherited clip to the next entry, plays it through the base class and wraps
 * to the first entry after the last.
 */
using UnityEngine;

public class PlayAudioListOnTouch : PlayAudioTouch
{
    public AudioClip[] audioResources;
    private int i = 0;

    public override void OnTouch()
    {
        clip = audioResources[i];
        base.OnTouch();
        i = (i + 1) % audioResources.Length;
    }
}
