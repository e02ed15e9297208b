/*
 * Mirrors this object's enabled state: enabling it activates pObj and enables pScript, and
 * disabling it turns them all off. Null entries are skipped.
 */
using UnityEngine;

public class DisableWithMe : MonoBehaviour 
{
	public bool reverse = false;
	public GameObject[] pObj;
	public MonoBehaviour[] pScript;

	void OnEnable()
	{
		for(int i = 0; i < pObj.Length;i++ )
		{
			if(pObj[i]!=null)
			{
				pObj[i].SetActive(true);
			}
		}

		for(int i = 0; i < pScript.Length;i++ )
		{
			if(pScript[i]!=null)
			{
				pScript[i].enabled = true;
			}
		}
	}
	void OnDisable()
	{
		for(int i = 0; i < pObj.Length;i++ )
		{
			if(pObj[i]!=null)
			{
				pObj[i].SetActive(false);
			}
		}

		for(int i = 0; i < pScript.Length;i++ )
		{
			if(pScript[i]!=null)
			{
				pScript[i].enabled = false;
			}
		}
	}
}
