/*
 * Destroys its GameObject delay seconds after the first enable.
 */
using UnityEngine;
using System.Collections;

public class SelfDestruction : MonoBehaviour {
    public float delay = 2;
    public bool restartTimerOnEnable = false;
    bool nuclearDestructionLaunch = false;

    void OnEnable()
    {
        if (!nuclearDestructionLaunch)
        {
            StartCoroutine(StartCoutDown());
            nuclearDestructionLaunch = true;
        }
    }

    void OnDisable()
    {
        // With restartTimerOnEnable, the countdown is cancelled and a later enable starts it again
        // from the full delay. Otherwise the flag stays set and no new countdown is started.
        if (restartTimerOnEnable)
        {
            StopAllCoroutines();
            nuclearDestructionLaunch = false;
        }
    }

    IEnumerator StartCoutDown()
    {
        yield return new WaitForSeconds(delay);
        Destroy(this.gameObject);
    }
}
