/*
 * While a Food-tagged object overlaps this trigger and has been dropped (it has IsDragDrop and is
 * not dragging), fires the Click animation trigger and destroys it.
 */
using UnityEngine;

public class Jeter : MonoBehaviour
{
	public void OnTriggerStay2D(Collider2D other)
	{
		if(other.gameObject.tag.Contains("Food"))
		{
			if(other.gameObject.GetComponent<IsDragDrop>() == null || other.gameObject.GetComponent<IsDragDrop>().draging)
			{
				return;
			}
			this.gameObject.GetComponent<Animator>().SetTrigger("Click");
			Destroy(other.gameObject);
        }
	}
}
