/*
 * Plays sound effects for its GameObject. One-shot clips go to a pooled source from
 * AudioSourceManager, with random pitch and a volume that depends on distance. Looping clips play
 * on the object's own AudioSource, whose volume is refreshed every physics step. With
 * autoPreventAudio set, a clip that was just played is blocked for half its length, so quick
 * repeated calls don't stack.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class AudioBank : MonoBehaviour
{
    public bool autoPreventAudio;
    /// <summary>
    /// Clips that PlayAudioClip must ignore for now; DelayPreventAudioCLip removes each entry after
    /// half the clip's length.
    /// </summary>
    private List<AudioClip> nextPrevent;
    [HideInInspector]
    public AudioSource audioSource;
    private Animator animator;
    private AudioListener pListener;

    public bool isPitch = true;
    public bool computeVolume = true;

    /// <summary>
    /// Distance band used by ComputeVolume: full volume nearer than distanceMin, silence beyond
    /// distanceMax, and a straight line in between.
    /// </summary>
    private float distanceMin = 2.0f;
    private float distanceMax = 10.0f;

    private void OnDisable()
    {
        // Clearing the list lets every blocked clip play again once the component is enabled anew.
        if (nextPrevent != null)
        {
            nextPrevent.Clear();
        }
    }

    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
        animator = GetComponent<Animator>();
        nextPrevent = new List<AudioClip>();
        // Looks for the listener on the main camera first, then falls back to any AudioListener in
        // the scene; ComputeVolume repeats this search while none is found.
        pListener = Camera.main.gameObject.GetComponent<AudioListener>();
        if (pListener == null)
            pListener = FindObjectOfType<AudioListener>();
    }

    public void PlayAudioClip(AudioClip clip)
    {
        AudioSource pLocalAudioSource = null;

        // A clip still inside its block window is dropped without any log.
        if (nextPrevent != null && nextPrevent.Contains(clip))
        {
            return;
        }

        if (autoPreventAudio)
            PreventNextAudioClip(clip);
        // One-shots use a pooled source, so the looping source on this object is left untouched.
        if (AudioSourceManager.Instance )
        {
            pLocalAudioSource = AudioSourceManager.Instance.GetAudioSource();
        }
        else
        {
            Debug.LogError("Error : Instance of AudioSourceManager doesn't exist");
            return;
        }
        if (!pLocalAudioSource)
        {
            Debug.LogWarning("Error : the required AudioSource doesn't exist");
            return;
        }

        pLocalAudioSource.clip = clip;
        if (isPitch)
        {
            // A random pitch from 0.8 to 1.2 makes repeated plays of one clip sound different.
            pLocalAudioSource.pitch = Random.Range(0.8f, 1.2f);
        }
        else pLocalAudioSource.pitch = 1.0f;
        if (computeVolume)
            pLocalAudioSource.volume = ComputeVolume();
        else pLocalAudioSource.volume = 1.0f;

        pLocalAudioSource.Play();
    }

    public void PlayAudioClipLooping(AudioClip clip)
    {
        PlayAudioClipLooping(clip, 0);
    }

    public void PlayAudioClipLooping(AudioClip clip, float timer)
    {
        if (audioSource != null)
        {
            audioSource.clip = clip;
            audioSource.loop = true;
            audioSource.time = timer;
            audioSource.pitch = 1.0f;
            audioSource.Play();
        }
    }

    public void StopAudioLoop()
    {
        if (audioSource != null)
            audioSource.Stop();
    }


    public void PreventNextAudioClip(AudioClip clip)
    {
        nextPrevent.Add(clip);
        // Example: a 3 s clip stays blocked for 1.5 s.
        StartCoroutine(DelayPreventAudioCLip(clip, clip.length / 2));
        }

    IEnumerator DelayPreventAudioCLip(AudioClip clip, float time)
    {
        yield return new WaitForSeconds( time );
        nextPrevent.Remove(clip);
    }

    private void FixedUpdate()
    {
        // Only the looping source follows distance every physics step; pooled one-shots keep the
        // volume they started with.
        if (audioSource != null && audioSource.isPlaying && computeVolume)
        {
            audioSource.volume = ComputeVolume();

        }
    }

    private float ComputeVolume()
    {
            if (pListener == null && Camera.main != null)
                pListener = Camera.main.gameObject.GetComponent<AudioListener>();
            if (pListener == null)
                pListener = FindObjectOfType<AudioListener>();

            if (pListener == null )
            {
                return 0.0f;
            }


        // Vector2.Distance ignores z. Example: at 6 units, (10 - 6) / (10 - 2) = 0.5.
        float currentDistance = Vector2.Distance (pListener.gameObject.transform.position, transform.position );

        if (currentDistance < distanceMin)
        {
            return 1.0f;
        }
        else if (currentDistance > distanceMax)
        {
            return 0.0f;
        }
        else
        {
            return (distanceMax - currentDistance) / (distanceMax - distanceMin);
        }
    }


}
