/*
 * Toggles the waterFX particle system on each touch, playing it when it is stopped and stopping it
 * while it is playing.
 */
using UnityEngine;

public class WaterSplash : Touchable
{
    public GameObject waterFX;									// water splash avant

    public override void OnTouch()
    {
        if (!waterFX.particleSystem.isPlaying)
        {
            waterFX.particleSystem.Play();
        }
        else
        {
            
            waterFX.particleSystem.Stop();
        }
    }
}
