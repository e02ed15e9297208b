/*
 * Registers the object with its enclosing NightByBlocks block, if any, then removes this
 * component.
 */
using UnityEngine;

public class blockTest : MonoBehaviour {

	void Start () {
		NightByBlocks currentBlock = null; 
		for(Transform t = this.transform; currentBlock == null && t != null; t = t.parent){
			currentBlock = GetComponentInParent<NightByBlocks>();
		}
		
		if(currentBlock != null){
			currentBlock.AddObject(gameObject);
		}

		Destroy(this);
	
	}
	

}
