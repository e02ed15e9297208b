/*
 * Reacts to objects tagged with "Food", other than one named "Heart", inside this trigger by
 * raising the parent Animator's IsFoodInRange flag. If such an object has IsDragDrop and is not
 * being dragged, it is destroyed, "Eat" fires and the flag clears after delayEnd seconds.
 */
using UnityEngine;
using System.Collections;

public class PlantEatManager : MonoBehaviour
{
    private TriggerBackFromPlayer triggerPlayer;
    [HideInInspector]
    public Animator animator;
    private PlantEatManager plant;
    private bool inOut2 = false;
    private float delayEnd = 0.6f;
    void Start()
    {
        animator = transform.parent.gameObject.GetComponent<Animator>();
    }
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag.Contains("Food") && other.gameObject.name != "Heart")
        {
            animator.SetBool("IsFoodInRange", true);
            IsDragDrop drop = other.gameObject.GetComponent<IsDragDrop>();
            if (drop != null && !drop.draging)
            {   
                Destroy(other.gameObject);
                animator.SetTrigger("Eat");
                StartCoroutine(End());
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag.Contains("Food") && other.gameObject.name != "Heart")
        {
           animator.SetBool("IsFoodInRange", false);
        }
    }

    IEnumerator End()
    {
        yield return new WaitForSeconds(delayEnd);
        animator.SetBool("IsFoodInRange", false);
    }
}
