/*
 * On the first touch only, hides the sprite renderer of every listed object; later touches leave
 * them as they are.
 */
using UnityEngine;
/*
 * Pour désactiver l'aide des boules de neiges
 */
public class DisableHelpSnow : Touchable {
	
	[SerializeField] GameObject[] spriteToDisable;
	
	bool touchedOnce = false;
	public override void OnTouch() {
		
		if(!touchedOnce){
			
			for(int a = 0; a< spriteToDisable.Length; a++)
			{
				
				spriteToDisable[a].GetComponent<SpriteRenderer>().enabled = false;
			}
			
			
		}
		touchedOnce = true;
	}
	
	
	
	
	
	
}
