/*
 * Holds a block's index and edge markers, measures its width from them, and toggles a list of
 * objects when its enabled flag changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlockSpawnerData : MonoBehaviour
{
	public GameObject LeftRef, RightRef;
	public int id;

    [SerializeField]
    public List<GameObject> GameObjectsIfBlockDisable;

	private float _size;

	[HideInInspector]
	public bool isEnable
	{
		get{return _isEnable;}
		set{SetEnable(value);}
	}

	private bool _isEnable;

	public float Size()
	{
		// The width is cached on first call; a zero width, with both markers at the same x, is
		// recomputed on every call.
		if(_size == 0)
		{
			_size = RightRef.transform.position.x - LeftRef.transform.position.x;
		}
		return _size;
	}

	private void SetEnable(bool val)
	{
		if(_isEnable != val)
		{
			_isEnable = val;
            foreach (var go in GameObjectsIfBlockDisable)
            {
                if (go != null)
                {
                    go.SetActive(val);
                }
            }
		}
	}
}
