/*
 * Moves a mini planet between its orbit and the menu. Start picks a random object tagged "Glass"
 * and retags it "Fork" so later planets skip it. It parks the planet at scale 0.15, offset (0.5,
 * 0.3) from that object, and Update orbits it there at a random 10 to 40 degrees per second until
 * touched. A touch asks placePlanet.isPlanetOK whether this planet is a target. A hit is tagged
 * "Spoon" and glides each frame toward the "CouvertATable" object of the same name; a miss goes
 * back to small, untagged orbiting.
 */
using UnityEngine;

//////////////////////////////
//     MINIS PLANETE        //
/////////////////////////////

//Script permettant 
//- le déplacement des petites planètes sur les vignettes

public class PlaceMiniPlanets : Touchable {

    private GameObject[] planets;
    private GameObject currentPlanet;
    private int index;

    private GameObject[] quads;
    private GameObject currentQuad;
    private int ind;

    private float OrbitSpeed;
    Vector3 zed = new Vector3(0.0f, 0.0f, 1.0f);
    private Vector3 currentPos;
    private bool touched;
    public GameObject menu;
    private bool translation;
    private bool fauxtrans;
    private Vector3 dest;
    private GameObject[] menuPlanets;
    private Vector3 direction;

  

    void Start()
    {
        this.OrbitSpeed = Random.Range(10f, 40f);
        changeLocation();
    }

   

    void Update()
    {
        if (!touched)
        {
            // The angle is in degrees, so at 24 degrees per second one lap takes 15 s.
            this.gameObject.transform.RotateAround(this.currentQuad.transform.position, zed, OrbitSpeed * Time.deltaTime);
        }
        if(translation)
        {
            menuPlanets = GameObject.FindGameObjectsWithTag("CouvertATable");

            // The loop expects at least four objects tagged "CouvertATable".
            for (int i = 0; i < 4; i++)
            {
                if (this.menuPlanets[i].name == this.gameObject.name)
                {
                    this.gameObject.renderer.sortingLayerName = "FirstPlan";
                    this.gameObject.renderer.sortingOrder++;
                    dest = this.menuPlanets[i].transform.position;
                    direction = dest - this.gameObject.transform.position;
                    // Each frame covers 2 × deltaTime of the remaining offset, about 1/30 at 60
                    // fps, so the planet slows as it nears the target; the sortingOrder increment
                    // and decrement around this step cancel out.
                    this.gameObject.transform.Translate(direction * Time.deltaTime * 2);
                    this.gameObject.renderer.sortingOrder -=1;
                }           
                
                

            }
           
        }
        // fauxtrans sends a wrong pick back toward its own spot for one frame, and orbiting starts
        // again at its own distance.
        if(fauxtrans)
        {
            this.gameObject.renderer.sortingOrder++;
            dest = this.currentQuad.transform.position;
            direction = dest - this.gameObject.transform.position;
            this.gameObject.transform.Translate(direction * Time.deltaTime * 2);
            this.gameObject.renderer.sortingOrder -= 1;
            this.fauxtrans = false;
        }
        
    }

    public void changeLocation()
    {
        
        quads = GameObject.FindGameObjectsWithTag("Glass");
        // Needs a "Glass" object left for each planet: with none, Random.Range(0, 0) gives 0 and
        // quads[0] throws.
        ind = Random.Range(0, quads.Length);
        currentQuad = quads[ind];
        
        currentQuad.transform.tag = "Fork";

        this.gameObject.transform.position = new Vector3(currentQuad.transform.position.x + 0.5f, currentQuad.transform.position.y + 0.3f, currentQuad.transform.position.z);
        this.gameObject.transform.localScale = new Vector3(0.15f, 0.15f, 0.15f);

        this.gameObject.renderer.sortingLayerName = "ObjectOutside";
    }

    public override void OnTouch()
    {
       
            touched = true;
            currentPos = this.gameObject.transform.position;
            this.gameObject.transform.position = currentPos;
            // The "Player" tag must be set before isPlanetOK, which finds the touched planet by
            // it; both branches below replace the tag, so it lasts only for this call.
            this.gameObject.transform.tag = "Player";
            Debug.Log(this.tag);

            int n = menu.GetComponent<placePlanet>().isPlanetOK();
            Debug.Log(n);
            this.gameObject.transform.localScale = new Vector3(1, 1, 1);

            if (n == 1)
            {
                this.gameObject.transform.tag = "Spoon";

                this.gameObject.transform.eulerAngles = Vector3.zero;
                
                this.translation = true;
            }
            else
            {
                // Clearing touched lets Update resume orbiting currentQuad.
                touched = false;
                this.gameObject.transform.tag = "Untagged";

                this.gameObject.transform.eulerAngles = Vector3.zero;

              
                this.fauxtrans = true;

                this.gameObject.transform.localScale = new Vector3(0.15f, 0.15f, 0.15f);
            }
        
    }
}
