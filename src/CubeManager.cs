/*
 * One slot of a stacked totem. A matching cube resting here undragged is snapped into place and
 * made kinematic, and the next slot is enabled; if there is no next slot, the win effect and the
 * gift appear. Slots chain through prevTemplate and nextTemplate, whose LockBlock and UnlockBlock,
 * sent by message, disable or re-enable the collider of the cube seated below. LateUpdate finds
 * the matching cube through AwakeTotems on the parent.
 */
using UnityEngine;
using System.Collections;

public class CubeManager : MonoBehaviour {


	public GameObject baseTotem;
	public GameObject cube;
	GameObject inst;
	public GameObject prevTemplate;
	public GameObject nextTemplate;
	public GameObject winFX;
	public GameObject gift;
	
	GameObject attach;
	IsDragDrop attachDrag;
	
	SpriteRenderer sr;
	Collider2D coll;
	
	// Use this for initialization
	void Start () {
		sr = GetComponentInChildren<SpriteRenderer>();
		coll = GetComponent<Collider2D>();
		baseTotem = transform.parent.gameObject;
	}

	void LateUpdate () 
	{
		// With a cube seated, this slot's trigger is on only while it is dragged; otherwise the
		// cube is pinned here. With no cube seated, the slot sprite shows only while the cube is
		// dragged.
		if(attachDrag)
		{
			if(attach)
			{
				// retirer ou remettre a sa place
				if(attachDrag.draging)
				{
					coll.enabled = true;
				}
				else
				{
					// on ne peux plus le drag replacer a sa place
					attach.transform.position = transform.position;
					coll.enabled = false;
				}
			}
			else
			{
				// montrer ou cacher sa place
				if(attachDrag.draging)
				{
					sr.enabled = true;
				}
				else
				{
					sr.enabled = false;
				}
			}
		}
		else if(!inst)
		{
			// Retried every frame until AwakeTotems returns the cube; the slot sprite stays hidden
			// until then.
			inst = baseTotem.GetComponent<AwakeTotems>().GetObj(cube.name);
			if(inst)
			{
				attachDrag = inst.GetComponent<IsDragDrop>();
			}
			else
			{
				sr.enabled = false;
			}
		}
	}

	void OnTriggerStay2D(Collider2D other) {


		// si on est pas drag on apprend que l'id de l'objet est le meme
		if(other.name.Contains(cube.name) && !other.GetComponent<IsDragDrop>().draging) {
			 if(other.gameObject.name.Contains("Cube_Totem")){
                other.gameObject.GetComponent<Animator>().SetTrigger("WakeUp");
            }
			StartCoroutine(AddBlock (other.gameObject));
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		// on delete que si l'identifiant de lobjet correspond
		if(other.name.Contains(cube.name) ) {
			StartCoroutine(DelBlock (other.gameObject));
		}
	}

	public void UnlockBlock(){
		attach.GetComponent<Collider2D>().enabled=true;
	}

	public void LockBlock(){
		attach.GetComponent<Collider2D>().enabled=false;
	}

	IEnumerator DelBlock(GameObject obj) 
	{
		sr.enabled = true;
		attach = null;
		obj.GetComponent<Rigidbody2D>().fixedAngle = false;
		if(nextTemplate){
			nextTemplate.SetActive(false);
		}
		if(prevTemplate){
			prevTemplate.SendMessage("UnlockBlock");
		}
		yield return null;
	}
	IEnumerator AddBlock(GameObject obj) 
	{
		
		sr.enabled = false;
		attach = obj;
		
		obj.transform.position = transform.position;
		// Copies the slot's angle and freezes rotation; DelBlock frees rotation again.
		obj.transform.localEulerAngles = transform.localEulerAngles;
		obj.GetComponent<Rigidbody2D>().fixedAngle = true;
		obj.GetComponent<Rigidbody2D>().isKinematic = true;
		if(nextTemplate){
			nextTemplate.SetActive(true);
		}
		else if(gift!=null)
		{
			winFX.particleSystem.Play();
			
			gift.SetActive(true);
			sr.enabled=false;
		}
		
		if(prevTemplate){
			prevTemplate.SendMessage("LockBlock");
		}

		yield return null;
	}
}
