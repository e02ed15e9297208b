/*
 * Sends CreateCopy to a "Vignette"-tagged collider on entering and again on every physics step it
 * stays, and DestroyCopy on leaving, so the receiver must cope with repeated CreateCopy calls.
 */
using UnityEngine;

public class PanelVignette : MonoBehaviour {

    public void OnTriggerEnter2D(Collider2D other)
    {
        if ((other.tag == "Vignette"))
        {
            other.SendMessage("CreateCopy");
        }
    }


    public void OnTriggerStay2D(Collider2D other)
    {
        if ((other.tag == "Vignette"))
        {
            other.SendMessage("CreateCopy");
        }
    }

    public void OnTriggerExit2D(Collider2D other)
    {
        if ((other.tag == "Vignette"))
        {
            other.SendMessage("DestroyCopy");
        }
    }
}
