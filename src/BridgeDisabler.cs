/*
 * Keeps the bridge's touch control off while a car, Scooter_A or a robot is on it. If the bridge
 * reports IsOpen when one enters, OnTouch is called first.
 */
using UnityEngine;

public class BridgeDisabler : MonoBehaviour
{
    [SerializeField]
    GameObject bridge;
    SetAnimationTouch trg;

    void Start()
    {
        trg = bridge.GetComponent<SetAnimationTouch>();
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name.Contains("Car_") || other.gameObject.name == "Scooter_A" || other.gameObject.name.Contains("Robot_"))
        {
            if (trg.IsOpen)
            {
                trg.OnTouch();
            }
            // The control is turned back on when any matching vehicle leaves, even if another one
            // is still inside.
            trg.enabled = false;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.name.Contains("Car_") || other.gameObject.name == "Scooter_A" || other.gameObject.name.Contains("Robot_"))
            trg.enabled = true;
    }
}
