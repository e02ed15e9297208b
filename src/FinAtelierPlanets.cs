/*
 * Checks the planet round each frame until it ends. Planets tagged "Spoon" count as clicked and
 * those tagged "CouvertATable" as targets, and a target whose name matches a clicked planet turns
 * grey. When exactly four clicked planets exist, it calls getPlanet on menu's placePlanet, hides
 * the first four targets and stops checking.
 */
using UnityEngine;

public class FinAtelierPlanets : MonoBehaviour 
{
    public GameObject menu;
    private GameObject[] planetClicked;
    private bool finished;
    private GameObject[] planetPlaced;

    void Update()
    {
        if(!finished)
        {
            this.planetClicked = GameObject.FindGameObjectsWithTag("Spoon");
            this.planetPlaced = GameObject.FindGameObjectsWithTag("CouvertATable");

            // At most four clicked planets are compared, and the indexing into planetPlaced
            // expects at least four targets to exist.
            for (int i = 0; i < 4 && i < this.planetClicked.Length; i++)
            {

                if (this.planetClicked[i].name == this.planetPlaced[0].name)
                {
                    this.planetPlaced[0].transform.renderer.material.color = Color.grey; 
                }

                else if (this.planetClicked[i].name == this.planetPlaced[1].name)
                {
                    this.planetPlaced[1].transform.renderer.material.color = Color.grey;
                }

                else if (this.planetClicked[i].name == this.planetPlaced[2].name)
                {
                    this.planetPlaced[2].transform.renderer.material.color = Color.grey;
                }

                else if (this.planetClicked[i].name == this.planetPlaced[3].name)
                {
                    this.planetPlaced[3].transform.renderer.material.color = Color.grey;
                }
            }
            

            if (planetClicked.Length == 4)
            {
                Debug.Log("il y a 4 planets");
                // finished keeps the getPlanet call and the hiding to a single run.
                this.finished = true;
                menu.GetComponent<placePlanet>().getPlanet();
                
                for(int i = 0; i < 4; i++)
                {
                    planetPlaced[i].renderer.enabled = false;
                }
            }
        }  
    }
}
