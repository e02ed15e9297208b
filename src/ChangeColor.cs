/*
 * Moves the "CouvertATable" tag onto this component's color object when touched. Start hides color
 * while it is tagged "Couvert". changerDeCouleur then hides the current holder, stops its
 * particles and retags it "Couvert", and makes color the shown, tagged holder with its particles
 * playing. Each call expects an object tagged "CouvertATable" to exist.
 */
using UnityEngine;

public class ChangeColor : Touchable 
{

    public GameObject color;
    private GameObject colorTransit;
    private GameObject activeColor;
    protected Color chosenColor;

	void Start ()
    {
	    if(color.tag == "Couvert")
        {
            color.renderer.enabled = false;
            color.GetComponentInChildren<ParticleSystem>().Stop();
        }

        activeColor = GameObject.FindGameObjectWithTag("CouvertATable");
	}
	
	public override void OnTouch()
    {
        if (color.tag == "Couvert")
        {
            color.GetComponentInChildren<ParticleSystem>().Stop();
        }

        this.gameObject.GetComponent<Animator>().SetTrigger("Win");

        changerDeCouleur();



    }

    public void changerDeCouleur()
    {
        activeColor = GameObject.FindGameObjectWithTag("CouvertATable");

        activeColor.tag = "Couvert";
        activeColor.renderer.enabled = false;
        activeColor.GetComponentInChildren<ParticleSystem>().Stop();
        colorTransit = activeColor;
        // From here activeColor and color are one object, so it ends up tagged "CouvertATable" and
        // visible.
        activeColor = this.color;
        this.color = activeColor;

        this.color.tag = "Couvert";
        activeColor.tag = "CouvertATable";

        this.color.renderer.enabled = false;


        activeColor.renderer.enabled = true;

        this.color.GetComponentInChildren<ParticleSystem>().Play();
    }
}
