/*
 * Toggles music with each touch. Starting play advances to the next clip, plays it and activates
 * the character area with a matching dance animation. Stopping sets the area to a static
 * animation, then deactivates it two physics steps later.
 */
using UnityEngine;
using System.Collections;

public class PhonographeMusics : Touchable
{
    public AudioClip[] musics;
    private int musicIndex;
    private bool isPlayingMusic = false;
    private AudioSource audio;
    public CharacterAnimationArea pArea;

    // Use this for initialization
    void Start ()
    {
        audio = this.GetComponent<AudioSource>();
        musicIndex = 0;
    }

    public override void OnTouch()
    {
        if (!isPlayingMusic)
        {
            // A pending switch-off from the last stop must not hide the area of this song.
            StopAllCoroutines();
            if (audio == null)
            {
                audio = this.GetComponent<AudioSource>();
            }
            audio.enabled = true;
            // The index is advanced before use, so the first touch plays musics[1]; with 3 clips
            // the order is 1, 2, 0, 1.
            ++musicIndex;
            if (musicIndex >= musics.Length)
            {
                musicIndex = 0;
            }
            audio.clip = musics[musicIndex];
            audio.Play();
            isPlayingMusic = true;
            pArea.animationToPlay = GetAnimationToPlay();
            pArea.UnEquipStuff = true;
            pArea.gameObject.SetActive(true);
        }
        else
        {
            audio.enabled = false;
            isPlayingMusic = false;
            pArea.animationToPlay = "Static Dispatcher";
            pArea.UnEquipStuff = false;
            pArea.gameObject.SetActive(true);
            StartCoroutine(DisableSoon());
        }
    }

    IEnumerator DisableSoon()
    {
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();
        pArea.gameObject.SetActive(false);
    }

    public string GetAnimationToPlay()
    {
        // Drops the first 12 characters of the clip name; a name shorter than 12 makes Substring
        // throw.
        return "Dance_" + audio.clip.name.Substring(12);
    }
} 
