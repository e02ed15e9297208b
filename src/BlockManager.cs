/*
 * Lays out one instance per block prefab in a horizontal row that wraps around, and re-places and
 * flags blocks as the main camera scrolls. Start pads the lists, then the DelayInstance coroutine
 * numbers the prefabs, places them one by one after a delay, sizes the collider to the view and
 * runs UpdateBlocks once. Later UpdateBlocks calls use getIndexAfterVisibility to find the ring
 * range around the camera. Blocks entering that range are re-placed through AddInstance, and index
 * tracks the nearest block. All indices are wrapped with looping.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Centralisation des liste pour les instancier
/// </summary>
public class BlockManager : MonoBehaviour 
{
	/// <summary>
	/// Each prefab needs a BlockSpawnerData; its position in this array becomes that component's id
	/// and its slot in both instance lists.
	/// </summary>
	[Tooltip("Liste des prefabs de bloc")]
	public GameObject[] Blocs;

	public GameObject BlocOwner;

	private int index;

	[HideInInspector]
	public List<GameObject> mInstances = new List<GameObject>();

	/// <summary>
	/// Uses the same indexing as mInstances and holds each instance's BlockSpawnerData, for its
	/// LeftRef and RightRef edges and its isEnable flag.
	/// </summary>
	public List<BlockSpawnerData> mInstancesSpawner = new List<BlockSpawnerData>();
	private float pVisible;

	Vector3 lastCameraPosition = Vector3.zero;

	float delayUpdate = 0.1f;

	private BlockSpawnerData currentHouse;

	float lastUpdate;


	/// <summary>
	/// Range from the previous pass; blocks are re-toggled only when min or max changes.
	/// </summary>
	float lastIndexMin;
	float lastIndexMax;

	private float delayBeforeLaunch=3f;
	private float delayBetweenInst = 0.2f;
	// Use this for initialization
	void Start () 
    {
		// Starting far from the camera makes the first real UpdateBlocks see a shift well over its
		// 0.2 threshold.
		lastCameraPosition = Vector3.one*1000f; 

		// Pads both lists with nulls so AddInstance can write by prefab index.
		while (mInstances.Count < Blocs.Length) {
			mInstances.Add (null);
			mInstancesSpawner.Add (null);
		}
		StartCoroutine(DelayInstance());
	}

	IEnumerator DelayInstance()
	{
		if (Blocs != null && Blocs.Length > 0)
		{
			for (int i = 0; i < Blocs.Length; i++)
            {
                  // Ids are written on the prefab assets, so every instance created from them
                  // later carries its index.
                  Blocs[i].GetComponent<BlockSpawnerData>().id=i;
            }

			yield return new WaitForSeconds(delayBeforeLaunch);
			// Block 0 goes to the origin, the last two prefabs chain leftwards from it and the
			// rest chain rightwards; with 6 prefabs the row reads 4, 5, 0, 1, 2, 3.
			AddInstance (0, 0);
			yield return new WaitForSeconds(delayBetweenInst);
			AddInstance (Blocs.Length-1, -1);
			yield return new WaitForSeconds(delayBetweenInst);
			AddInstance (Blocs.Length - 2, -1);
			yield return new WaitForSeconds(delayBetweenInst);
			AddInstance (1, 1);
			for (int i = 1; i < Blocs.Length - 2; i++)
			{
				AddInstance(i, 1);
				yield return new WaitForSeconds(delayBetweenInst);
			}
			// GetCurrentBlockID reads this, so it reports block 0's id.
			currentHouse=mInstancesSpawner[0];
		}
		index = 0;
		
		// Sizes the collider to the orthographic view: size 5 with aspect 16/9 gives 17.78 by 10
		// units.
		gameObject.GetComponent<BoxCollider2D>().size = new Vector2(Camera.main.orthographicSize * 2f * Camera.main.aspect, Camera.main.orthographicSize * 2f);
		
		UpdateBlocks();
		// Setup ends by deactivating the parent object.
		transform.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// L'ajout d'instance permet de générer une seule instance de chaque bloc.
	/// Ca permet de s'assurer que le joueur puisse toujours rentrer sur la case d'appartement à la position 0.
	/// </summary>
	/// <param name="idBlock"></param>
	/// <param name="position"></param>
	/// <returns></returns>
	private GameObject AddInstance(int idBlock,int position)
	{
		
		// Instances are created once and reused; later calls only move and reactivate them.
		if (mInstances[idBlock] == null)
		{
			mInstances[idBlock] = Instantiate(Blocs[idBlock]) as GameObject;
			mInstances[idBlock].transform.parent = BlocOwner.transform;
			mInstancesSpawner[idBlock] = mInstances[idBlock].GetComponent<BlockSpawnerData>();
		}

		if (position != 0)
		{
			// A position of +1 places the block right of idBlock-1, and -1 places it left of
			// idBlock+1; with 5 prefabs, idBlock 4 and position -1 give (4+1)%5 = 0.
			int neighbour = (idBlock-position) % Blocs.Length;
			if (neighbour < 0)
				neighbour = Blocs.Length + neighbour;
			mInstances[idBlock].transform.position = mInstances[neighbour].transform.position;
			BlockSpawnerData neighbourSpawner = mInstancesSpawner[neighbour];
			BlockSpawnerData blockSpawner = mInstancesSpawner[idBlock];
			// The block is shifted by joint minus anchor so that its facing edge lands on the
			// neighbour's edge: anchor x -10 and joint x 4 move it by -14.
			Vector3 anchor = position < 0 ? neighbourSpawner.LeftRef.transform.position : neighbourSpawner.RightRef.transform.position;
			Vector3 joint = position < 0 ? blockSpawner.RightRef.transform.position : blockSpawner.LeftRef.transform.position;
			if (mInstances[idBlock].transform.position != mInstances[idBlock].transform.position - (joint - anchor))
				mInstances[idBlock].transform.position -= joint - anchor;
		}
		else
			mInstances[idBlock].transform.position = Vector3.zero;
		mInstances[idBlock].SetActive(true);
		mInstancesSpawner[idBlock].isEnable = true;
		return mInstances[idBlock];
	}

	void OnDestroy () 
	{
		foreach(var v in mInstances)
			Destroy(v);
		mInstances.Clear();
	}
	/// <summary>
	/// Walks from the current index in direction sign while the block's outer edge (RightRef going
	/// right, LeftRef going left) is within 7 units of the camera's x and still beyond the previous
	/// block's edge, so the walk stops at the camera margin or where the row's order breaks. The
	/// local index shadows the field, which stays unchanged.
	/// </summary>
	int getIndexAfterVisibility(int sign)
	{	
		float delta = 7f;
		int index = this.index;
		if (sign > 0)
		{
			while (mInstancesSpawner[index].RightRef.transform.position.x < Camera.main.transform.position.x + delta && mInstancesSpawner[index].RightRef.transform.position.x>mInstancesSpawner[looping(index-sign, mInstances.Count)].RightRef.transform.position.x)
				index=looping(index+sign, mInstances.Count);

			// Landing on a block whose edge is behind its predecessor's means the walk reached the
			// wrap point; the result is then pushed two more steps.
			if (mInstancesSpawner[index].RightRef.transform.position.x < mInstancesSpawner[looping(index-sign, mInstances.Count)].RightRef.transform.position.x)
			{
				index=looping(index+sign, mInstances.Count);
				index=looping(index+sign, mInstances.Count);

			}
		}
		else
		{
			while (mInstancesSpawner[index].LeftRef.transform.position.x > Camera.main.transform.position.x - delta && mInstancesSpawner[index].LeftRef.transform.position.x < mInstancesSpawner[looping(index-sign, mInstances.Count)].LeftRef.transform.position.x)
			   index=looping(index+sign, mInstances.Count);

			if (mInstancesSpawner[index].LeftRef.transform.position.x > mInstancesSpawner[looping(index-sign, mInstances.Count)].LeftRef.transform.position.x)
			{
				index=looping(index+sign, mInstances.Count);
				index=looping(index+sign, mInstances.Count);
			}
		}
		return index;
	}

	public void UpdateBlocks(bool forceDelay= false)
	{
		if(Blocs == null || Blocs.Length == 0)
		{
			return;
		}
		
		// lastUpdate is stamped before the movement check, so a pass skipped for small movement
		// still uses up the throttle window.
		if ( !forceDelay && lastUpdate+delayUpdate > Time.time)
		{
			return;
		}
		lastUpdate=Time.time;
		float dirX=(Camera.main.transform.position.x - lastCameraPosition.x);
		// lastCameraPosition only advances past this check, so several small moves add up until
		// together they exceed 0.2.
		if (Mathf.Abs(dirX) < 0.2f)
			return;
		
		dirX=Mathf.Sign(dirX);

		
		int max =getIndexAfterVisibility((int)dirX);
		
		int min =getIndexAfterVisibility((int)(-1*dirX));
		// When moving left, the forward walk found the left end, so the bounds are swapped to keep
		// min on the left.
		if (dirX < 0)
		{
			int temp=max;
			max=min; 
			min=temp;
		}

		max=looping(max+1,mInstancesSpawner.Count);
		lastCameraPosition=Camera.main.transform.position;
		
		if (lastIndexMin != min || lastIndexMax != max)
		{
			lastIndexMin=min;
			lastIndexMax=max;
			// Caching
			UpdateBlocksVisibility(min, max, true, (int)dirX);
			// With min != max the two calls split the ring: min up to max is enabled and max round
			// to min is disabled. Disabling only clears isEnable and leaves the object active.
			UpdateBlocksVisibility(max, min, false, (int)dirX);
			
			// Passing max+1 makes the nearest-block scan include block max as well.
			FindNewIndex(min,looping(max+1,mInstancesSpawner.Count));	
		}
	}


	/// <summary>
	/// Recupere le block le plus proche de la camera
	/// </summary>
	/// <param name="min"></param>
	/// <param name="max"></param>
	private void FindNewIndex(int min,int max)
	{
		// Starts from the current block's distance, so index only changes when a scanned block is
		// strictly closer; distances use x and y only.
		float distance= Vector2.Distance(mInstances[index].transform.position, lastCameraPosition);

		do
        {
			float blockDistance=Vector2.Distance(mInstances[min].transform.position, lastCameraPosition);
            if (blockDistance < distance)
            {
                index = min;
				distance=blockDistance;
            }

            
			++min;
			min=looping(min,mInstancesSpawner.Count);

        } while (min != max);
	}



	/// <summary>
	/// Update visibility of meshrendere
	/// </summary>
	/// <param name="pMin"></param>
	/// <param name="pMax"></param>
	/// <param name="pStatus"></param>
	private void UpdateBlocksVisibility(int pMin, int pMax, bool pStatus,int mDirection)
	{
		// Walks the ring from pMin up to but not including pMax. Only blocks whose flag differs
		// are touched, and newly enabled ones are re-placed beside their neighbour in direction
		// mDirection.
		do 
		{
			if (mInstancesSpawner[pMin].isEnable != pStatus)
			{
                mInstancesSpawner[pMin].isEnable = pStatus; 
				if (pStatus)
				{
					AddInstance(pMin,mDirection);
				}
			}
			++pMin;
			pMin=looping(pMin,mInstancesSpawner.Count);
		} while (pMin != pMax);
	}


	/// <summary>
	/// Wraps an index into 0..max-1: looping(6, 5) is 1 and looping(-1, 5) is 4. Negative values
	/// are shifted by max only once.
	/// </summary>
	private int looping (int value, int max)
	{
		if (value >= max)
			return value % max;
		else if (value < 0)
			return max + value;
		return value;
	}
    
    public int GetCurrentBlockID()
    {
        return currentHouse.id;
    }
}
