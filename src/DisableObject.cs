/*
 * ActionDisable turns off each Behaviour named in pComponents; names not found are skipped.
 */
using UnityEngine;

public class DisableObject : MonoBehaviour {


	public string[] pComponents;	

	void ActionDisable()
	{
		foreach(string comp in pComponents)
		{
			Behaviour bCom = GetComponent(comp) as Behaviour;
			
			if(bCom!=null)
			{
				bCom.enabled=false;
			}
		}
	}
}
