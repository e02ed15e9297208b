/*
 * Plays clips from sounds in order or at random, through an AudioSource that is added when
 * missing. With autostart set, Update times each play so the next clip begins delay seconds after
 * the previous one ends.
 */
using UnityEngine;
using System.Collections.Generic;
public class PlayAudio : MonoBehaviour {
    [Tooltip("Autostart : le son se lance automatiquement au bout de Delay secondes")]
	public bool autostart;
    [Tooltip("Joue les sons dans un ordre aléatoire")]
    public bool random;
    [Tooltip("Liste des clips audio a jouer dans l'ordre (sauf si aléatoire est coché)")]
    public List<AudioClip> sounds = new List<AudioClip>();
    [Tooltip("Délai entre chaque son")]
	public float delay = 1;                       
	float t;
    int seq = 0;
	
    public AudioBank pbank;
    AudioSource audiosource;

    // Use this for initialization
    void Start ()
    {
        audiosource = gameObject.GetComponent<AudioSource>();
        if (audiosource == null)
        {
            audiosource = gameObject.AddComponent<AudioSource>();
        }
    }


    void Update ()
    {
        if (autostart)
        {
            t += Time.deltaTime;
            // The interval includes the current clip's length: with delay 1 and a 3-second clip a
            // sound starts every 4 seconds. Before any clip is set, the delay alone counts.
            if (t > delay + (audiosource.clip == null ? 0 : audiosource.clip.length))
            {
                PlaySound();
                t = 0;
            }
        }
    }

    void PlaySound() 
    {
        if (pbank != null)
            pbank.PlayAudioClip(sounds[seq]);
        if (!random)
        {
            audiosource.clip = sounds[seq];
            seq++;
            if (seq >= sounds.Count)
            {
                seq = 0;
            }
        }
        else
        {
            audiosource.clip = sounds[Random.Range(0, sounds.Count)];
        }
        audiosource.Play();
    }


}
