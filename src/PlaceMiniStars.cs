/*
 * Places a star near a random object tagged "Jetable" and retags that object "Fork" so later stars
 * skip it. The star gets scale 0.2 at offset (0.4, 0.2) and orbits that object each frame at a
 * random 5 to 25 degrees per second. At least one "Jetable" object must be left for each star.
 */
using UnityEngine;

//////////////////////////////
//       MINIS ETOILES      //
/////////////////////////////

//Script permettant
//- le déplacement des étoiles au dessus des tasses

public class PlaceMiniStars : MonoBehaviour {

    private GameObject[] planets;
    private GameObject currentPlanet;
    private int index;

    private GameObject[] quads;
    private GameObject currentQuad;
    private int ind;

    private float OrbitSpeed;
    Vector3 zed = new Vector3(0.0f, 0.0f, 1.0f);

    void Start()
    {
        this.OrbitSpeed = Random.Range(5f, 25f);
        changeLocation();
    }

    // Update is called once per frame
    void Update()
    {
        // The negated angle turns stars the opposite way to the mini planets.
        this.gameObject.transform.RotateAround(this.currentQuad.transform.position, zed, -OrbitSpeed * Time.deltaTime);
    }

    public void changeLocation()
    {

        quads = GameObject.FindGameObjectsWithTag("Jetable");
        ind = Random.Range(0, quads.Length);
        currentQuad = quads[ind];


       
        currentQuad.transform.tag = "Fork";

        this.gameObject.transform.position = new Vector3(currentQuad.transform.position.x + 0.4f, currentQuad.transform.position.y + 0.2f, currentQuad.transform.position.z);
        this.gameObject.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);

        this.gameObject.renderer.sortingLayerName = "ObjectOutside";
    }
}
