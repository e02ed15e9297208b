/*
 * Reacts to 2D colliders entering its trigger: if the entering object's Animation is playing
 * Door_Closed the MeshRenderer is shown, otherwise it is hidden, and in both cases the entering
 * object's SetAnimationTouch is touched.
 */
using UnityEngine;

public class EnableFront : MonoBehaviour {

    SetAnimationTouch animationTouch;

    public void disable()
    {
        gameObject.SetActive(false);
		    
     }

    public void enable()
    {
        gameObject.SetActive(true);
    }

	public void OnTriggerEnter2D(Collider2D other) {

        if (other.gameObject.animation != null && (other.gameObject.animation.IsPlaying("Door_Closed")))
        {
            GetComponent<MeshRenderer>().enabled = true;
            
            // The assignment doubles as the test through Unity's object-to-bool conversion, and
            // the result stays cached in animationTouch.
            if (animationTouch = other.gameObject.GetComponent<SetAnimationTouch>())
            {

                animationTouch.OnTouch();
                
            }
        }
        else {

            if (GetComponent<MeshRenderer>() != null)
                GetComponent<MeshRenderer>().enabled = false;

            if (animationTouch = other.gameObject.GetComponent<SetAnimationTouch>())
            {
                animationTouch.OnTouch();
                
            }
            
        }
	}


   
}
