/*
 * Hands out the AudioSources found on Target in round-robin order, and returns null during the
 * first three seconds after it is enabled.
 */
using UnityEngine;

public class AudioSourceManager : MonoBehaviour
{
    public GameObject Target;
    public AudioSource instrumentRef;

    private AudioSource[] bank;
    /// <summary>
    /// Set by whichever instance was enabled last.
    /// </summary>
    static public AudioSourceManager Instance = null;
    private int lastIndex;
    private float pTimer;

    private void Start()
    {
        bank = Target.GetComponents<AudioSource>();
    }

    private void OnEnable()
    {
        Instance = this;
        pTimer = Time.time;
    }

    public AudioSource GetAudioSource()
    {

        // Example with 3 sources: successive calls return indices 1, 2, 0, 1 and so on.
        if (pTimer + 3.0f < Time.time)
        {
            lastIndex = ++lastIndex % (bank.Length);
            return bank[lastIndex];
        }
        else return null;
    }

    public float GetInstrumentTimer()
    {
        return instrumentRef.time;
    }
}
