/*
 * While a "Player" is in contact, waterBlock loses its "Water" tag and the player plays
 * "Swimming_Alt". The tag is restored when a "Player" leaves this trigger.
 */
using UnityEngine;

public class PlayerSwim : MonoBehaviour {

    [SerializeField]
    private GameObject waterBlock;

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.collider.tag == "Player")
        {
            waterBlock.tag = "Untagged";

            coll.gameObject.GetComponent<Animator>().Play("Swimming_Alt");
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            waterBlock.tag = "Water";
        }
    }
}
