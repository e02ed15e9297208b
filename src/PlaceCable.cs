/*
 * A drag-to-slot part. When released over an object with the same name, it snaps there, adds one
 * to the countResult on fin, plays its particles and placement sound, and locks. When released
 * elsewhere, it returns to its start after 0.2 seconds with the failure sound. Once placed, its
 * collider is switched off.
 */
using UnityEngine;
using System.Collections;

public class PlaceCable : MonoBehaviour
    {
	    private Vector3 startPos;
		public GameObject placedAudio;
		public GameObject soundEchec;
		public GameObject fin;
    
       private bool done = false;
       private bool inColl = false;
       private bool replacing = false;
    
    	private IsDragDrop drag;
    	private Collider2D coll;
    	private float delay = 0.2f;

    	// Use this for initialization
    	void Start ()
    	    {
    	    startPos = gameObject.transform.position;
    	    drag = GetComponent<IsDragDrop>();
    	    coll = GetComponent<Collider2D>();
    	    }
    
    	
    	// Update is called once per frame
    	void Update ()
    	    {
    	    // Returns the part if released away from start while not yet placed or not overlapping
    	    // anything, once per release.
    	    if(gameObject.transform.position != startPos && !drag.draging && (!done || !inColl) && !replacing)
    	        	{
    	        	// The replacing flag stops a new return coroutine from starting every frame
    	        	// while the delay runs. It is cleared when the coroutine ends.
    	        	replacing = true;
    	        	StartCoroutine(ReplacePoint(delay));
    	        	}
    	        	else
	    	            {
	    	            // Disabling the collider after placement stops further trigger calls.
	    	            if(done && coll.enabled)
	    	                {
	    	            	coll.enabled = false;
	    	                }
	    	            }
    
    	    }
    	
    	IEnumerator ReplacePoint(float delay)
    	{
    		yield return new WaitForSeconds(delay);
    		// A part placed during the delay stays where it is.
    		if(!done)
    			{
    		    gameObject.transform.position = startPos;
				soundEchec.audio.Play();}
    		replacing = false;
    	}
    
    	public void OnTriggerEnter2D(Collider2D other)
        	    {
        	    // Set by contact with any trigger and cleared by any exit, whatever the other
        	    // object is.
        	    inColl = true;
        	    }
    
    	public void OnTriggerStay2D(Collider2D other)
        	    {
			if(other.gameObject.name == gameObject.name && !drag.draging && !done)
        	        {
            	    gameObject.transform.position = new Vector3(other.gameObject.transform.position.x, other.gameObject.transform.position.y, other.gameObject.transform.position.z);
					// The done flag lets this count each part only once.
					fin.GetComponent<countResult>().partPlaced ++;
				gameObject.GetComponentInChildren<ParticleSystem>().Play();
				placedAudio.audio.Play();
            	    done = true;
					}
        	    }
    
    	public void OnTriggerExit2D(Collider2D other)
        	    {
        	    inColl = false;
        	    }
    }
