/*
 * Chooses the target planets and judges the player's picks. Start calls chooseCouvert, which
 * repeatedly retags a random "Couvert" object as "CouvertATable", shows it and moves it onto a
 * random "Rangeable" slot, until four targets exist. isPlanetOK tells PlaceMiniPlanets whether the
 * planet tagged "Player" shares a target's name. getPlanet, called by FinAtelierPlanets, counts
 * the four "Spoon" planets that match; when all four match, it starts the rotate phase and the
 * audio.
 */
using UnityEngine;
//////////////////////////////
//    PLACE PLANET           //
/////////////////////////////

//Script permettant de positionner aléatoirement les planètes 
//dans le jeu actif

public class placePlanet : MonoBehaviour 
{
    private GameObject[] planets;
    private GameObject currentPlanet;
    private int index;

    private GameObject[] quads;
    private GameObject currentQuad;
    private int ind;

    private int numb; 
    private GameObject[] planetPlaced;
    private GameObject[] planetClicked;
    private int counter;

    private bool rotate;

    private GameObject[] listePlanetARetourner = new GameObject[4];

    Vector3 zed = new Vector3(0.0f, 0.0f, 1.0f);
    private float OrbitSpeed = 20f;

    void Start()
    {
        this.chooseCouvert();
        // The audio is stopped at start so it plays only after a successful getPlanet.
        this.gameObject.audio.Stop();
    }

    void Update()
    {
        if(rotate)
        {
            for(int i = 0; i < 4 ;i++)
            {
                // Spins about a point given by localPosition, used as if it were a world position.
                // Destroy is requested every frame and removes the picked planets after 6 s; the
                // removed ones are skipped.
                if (planetClicked[i] == null)
                    continue;
                planetClicked[i].transform.RotateAround(planetClicked[i].transform.localPosition, zed, OrbitSpeed * Time.deltaTime);
                planetClicked[i].renderer.sortingLayerName = "FirstPlan";
                planetClicked[i].renderer.sortingOrder = 50;
                 Destroy(planetClicked[i], 6);
            }

            // The targets spin like the picked planets but are not destroyed; FinAtelierPlanets
            // hides their renderers right after calling getPlanet.
            planetPlaced[0].transform.RotateAround(planetPlaced[0].transform.localPosition, zed, OrbitSpeed * Time.deltaTime);
            planetPlaced[1].transform.RotateAround(planetPlaced[1].transform.localPosition, zed, OrbitSpeed * Time.deltaTime);
            planetPlaced[2].transform.RotateAround(planetPlaced[2].transform.localPosition, zed, OrbitSpeed * Time.deltaTime);
            planetPlaced[3].transform.RotateAround(planetPlaced[3].transform.localPosition, zed, OrbitSpeed * Time.deltaTime);
        }
    }

    private void chooseCouvert()
    {
        planets = GameObject.FindGameObjectsWithTag("Couvert");
        // With no "Couvert" object left, Random.Range(0, 0) gives 0 and planets[0] throws, so at
        // least four are needed.
        this.index = Random.Range(0, planets.Length);
        currentPlanet = planets[index];
        Debug.Log(currentPlanet.name);

        this.currentPlanet.transform.tag = "CouvertATable";
        Debug.Log(currentPlanet.tag);
        this.planetPlaced = GameObject.FindGameObjectsWithTag("CouvertATable");

        // numb follows the number of targets found; the target in slot numb trades places with
        // currentPlanet, so every target stays in the array.
        this.planetPlaced[System.Array.IndexOf(this.planetPlaced, this.currentPlanet)] = this.planetPlaced[numb];
        this.planetPlaced[numb] = this.currentPlanet;
        this.planetPlaced[numb].name = this.currentPlanet.name;
        // Example: on the first call one target exists and it swaps with itself into slot 0; on
        // the second call the new target moves to slot 1, whatever order the search returned.
        numb++;

        changeLocation();
        this.currentPlanet.renderer.enabled = true;

        if (planetPlaced.Length < 4)
        {
            chooseCouvert();
        }
    }

    public void changeLocation()
    {

        quads = GameObject.FindGameObjectsWithTag("Rangeable");
        ind = Random.Range(0, quads.Length);
        currentQuad = quads[ind];

        // Retagging the slot "Fork" drops it from later "Rangeable" searches, so no two targets
        // share a slot.
        currentQuad.transform.tag = "Fork";

        this.currentPlanet.transform.position = new Vector3(currentQuad.transform.position.x,
                currentQuad.transform.position.y,currentQuad.transform.position.z);
    }

    public void getPlanet()
    {

        planetClicked = GameObject.FindGameObjectsWithTag("Spoon");

        
        counter = 0;
        // Expects at least four "Spoon" planets. Each counts at most once, as the else-if chain
        // stops at the first target it matches: picks named A, C, D and B against targets A, B, C
        // and D give 4.
        for (int i = 0; i < 4 ;i++)
        {
            if(planetClicked[i].name == planetPlaced[0].name)
            {
               counter++;
            }
            else if (planetClicked[i].name == planetPlaced[1].name)
            {
               counter++;
            }
            else if (planetClicked[i].name == planetPlaced[2].name)
            {
               counter++;
            }
            else if (planetClicked[i].name == planetPlaced[3].name)
            {
               counter++;
            }
        }

        if(counter == 4)
        {
            rotate = true;
            this.gameObject.audio.Play();
            
            Debug.Log("Mission réussie !!");
        }
        else
        {

            Debug.Log("Echec mission");

        }
    }

    public int  isPlanetOK()
    {
        bool isTarget = false;

        // This assigns the array reference, so the list and planetPlaced are the same array.
        this.listePlanetARetourner = planetPlaced;
        // Expects an object tagged "Player"; PlaceMiniPlanets.OnTouch sets that tag just before
        // calling here.
        GameObject hit = GameObject.FindGameObjectWithTag("Player");

        if(hit.name == this.listePlanetARetourner[0].name)
        {
            
            isTarget = true;
        }else if(hit.name == this.listePlanetARetourner[1].name)
        {
           
            isTarget = true;
        }
        else if (hit.name == this.listePlanetARetourner[2].name)
        {
           
            isTarget = true;
        }
        else if (hit.name == this.listePlanetARetourner[3].name)
        {
            
            isTarget = true;
        }

        // Returns 1 for a name matching any of the four targets and 0 otherwise.
        if(isTarget)
        {
            isTarget = false;
           return 1;
        }
        else
        {
            return 0;
        }
    
       
        
    }
}
