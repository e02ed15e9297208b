/*
 * Pools effect objects: Start instantiates instNb copies of each listed prefab under a container
 * child named after this object. EnableObj activates the next copy of each matching entry in turn.
 * The container is destroyed with this component.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjPool : MonoBehaviour
{

    protected GameObject ContEffects;
    public List<s_effects> objects = new List<s_effects>(); 
    [System.Serializable]
    public struct s_effects{
        public GameObject obj;
        public bool enableOnObj;
        public int instNb;
    } 
    /// <summary>
    /// inst[i] holds the copies of objects[i] and index[i] the copy used next; only the obj field
    /// of each copy is set.
    /// </summary>
    protected s_effects[][] inst;
    protected int[] index;

	protected void OnDestroy()
	{
		Destroy(ContEffects);
	}

    protected void Start()
    {
        ContEffects = new GameObject();
        ContEffects.name = gameObject.name + "_contEffects";
        ContEffects.transform.parent = gameObject.transform;
        index = new int[objects.Count];
        inst = new s_effects[objects.Count][];
        for (int i = 0; i < objects.Count; i++)
        {
            inst[i] = new s_effects[objects[i].instNb];
            index[i] = 0;
            for (int j = 0; j < objects[i].instNb; j++)
            {
                inst[i][j].obj = (GameObject)Instantiate(objects[i].obj, objects[i].obj.transform.position, objects[i].obj.transform.rotation);
                inst[i][j].obj.transform.parent = ContEffects.transform;
            }
        }
    }

    public void EnableObj(Vector3 pos, string objToEnable = null)
    {
        // A null or empty name activates the next copy of every entry; otherwise only entries
        // whose prefab name matches.
        bool enableLess = string.IsNullOrEmpty(objToEnable);
        for (int i = 0; i < objects.Count; i++)
        {
            var pooledObject = objects[i];

            if (pooledObject.obj.name == objToEnable || enableLess)
            {
                // Only entries with enableOnObj are moved to pos, keeping the copy's own z.
                if (pooledObject.enableOnObj)
                    inst[i][index[i]].obj.transform.position = new Vector3(pos.x, pos.y, inst[i][index[i]].obj.transform.position.z);
                inst[i][index[i]].obj.SetActive(true);
                // The index wraps, so with instNb 3 copies are used 0, 1, 2, 0, whether or not the
                // earlier one is still active.
                index[i] = (index[i] += 1) % objects[i].instNb;
            }
        }
    }
}
