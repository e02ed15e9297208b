/*
 * Starts a named mini-game when a touch is released over this object, and updates the scene when
 * that game ends. OnRelease branches on challengeName: some cases hide or show objects instead of
 * starting, others fill MiniGameData's pDatas with the current selection before StartChallenge.
 * MiniGameData later calls ChallengeComplet or ChallengeAborted. These show the chosen objects,
 * advance the selection indices, or start Spawner, which after a delay instantiates the prefab
 * named in pDatas once. WaitSnowMan and IglooDisabler hide scene objects a moment after a start.
 */
using UnityEngine;
using TouchScript.Gestures;
using System.Collections;
using OpenSource;
using System.Collections.Generic;

public class MiniGameLauncherTouch : ExtendedTouchable
{
    private bool challengeDone=false;
    [SerializeField]
    private string challengeName;
    [SerializeField]
    private GameObject[] objectToEnable;
    [SerializeField]
    private GameObject objectToEnable2;
    [SerializeField]
    protected Transform popPosition;
    [SerializeField]
    protected GameObject spawnerFX;
    public Rangement objScript;
    

    /// <summary>
    /// Per-game selection cursors, sent in pDatas and advanced modulo objectToEnable.Length after
    /// each completed run.
    /// </summary>
    private int selecIgloo;
    private int selecDino;
    private int selecTable;

    private float delayEnd = 2f;
    private List<GameObject> instObj = new List<GameObject>();
    /// <summary>
    /// Indices of Snowman objects that were showing when the game started, used to resend or
    /// restore them.
    /// </summary>
    private List<int> indActive = new List<int>();
    public override void OnRelease()
    {
        // Ignores releases whose screen point does not ray-hit this object.
        if (!TouchHit.RayHit(gameObject, new Vector3(release.ScreenPosition.x, release.ScreenPosition.y)))
            return;
        if (!challengeDone)
        {

            if (challengeName == "Table")
            {
                // The first tap hides objectToEnable2; only a tap while it is hidden starts the
                // game.
                if (objectToEnable2.activeInHierarchy)
                {
                    objectToEnable2.SetActive(false);
                }
                else
                {
                    MiniGameData.Instance.pDatas.Clear();
                    MiniGameData.Instance.pDatas.Add(selecTable);
                    MiniGameData.Instance.StartChallenge(challengeName, gameObject);
                }
            }
            else if (challengeName == "Sink")
            {
                // Starts when the first object is showing; otherwise a tap while objectToEnable2
                // shows swaps the two without starting.
                if (objectToEnable[0].activeSelf)
                    MiniGameData.Instance.StartChallenge(challengeName, gameObject);
                else if (objectToEnable2.activeSelf)
                {
                    objectToEnable[0].SetActive(true);
                    objectToEnable2.SetActive(false);
                }
            }
            else if (challengeName == "Snowman")
            {
                // With nothing recorded, index 14 is sent as the default object.
                if (indActive.Count == 0)
                    indActive.Add(14);
                MiniGameData.Instance.pDatas.Clear();
                for (int i = 0; i < indActive.Count; i++)
                {
                    // Object names are sent here, while ChallengeComplet casts entries to int, so
                    // the mini-game has to replace them with indices.
                    MiniGameData.Instance.pDatas.Add(objectToEnable[indActive[i]].name);
                }

                //player hat
                string pHat = null;
                if (objScript.GetObject(0) != null)
                    pHat = objScript.GetObject(0).name;

                if (pHat != null)
                    MiniGameData.Instance.pDatas.Add(pHat);
                indActive.Clear();
                MiniGameData.Instance.StartChallenge(challengeName, gameObject);
                // After 2 seconds, WaitSnowMan records which objects are showing into indActive
                // and hides them.
                StartCoroutine(WaitSnowMan(2f));
            }
              else if (challengeName == "Igloo")
            {
                // Hides all Igloo objects delayEnd seconds later; ChallengeAborted shows
                // objectToEnable2 again.
                StartCoroutine(IglooDisabler());
                MiniGameData.Instance.pDatas.Clear();
                MiniGameData.Instance.pDatas.Add(selecIgloo);
                MiniGameData.Instance.StartChallenge(challengeName, gameObject);
            }
            else if (challengeName == "Dino")
            {
                MiniGameData.Instance.pDatas.Clear();
                MiniGameData.Instance.pDatas.Add(selecDino);
                MiniGameData.Instance.StartChallenge(challengeName, gameObject);
            }
            else
                MiniGameData.Instance.StartChallenge(challengeName, gameObject);
        }
    }

    public override void OnTouch()
    {

    }
	public virtual void ChallengeComplet() {
		if (challengeName == "Igloo")
		{
			objectToEnable[(int)MiniGameData.Instance.pDatas[0]].SetActive (true);
			// Cycles the selection: with 3 objects, 2 becomes 0.
			selecIgloo = (selecIgloo + 1) % objectToEnable.Length;
			MiniGameData.Instance.pDatas.Clear ();
		} else if (challengeName == "Dino") {
			// Spawner reads pDatas[0] after delayEnd and clears pDatas itself.
			StartCoroutine (Spawner (0));
			selecDino = (selecDino + 1) % objectToEnable.Length;
		} else if (challengeName == "Table") {
			StartCoroutine (Spawner (0));
			objectToEnable2.SetActive (true);
			selecTable = (selecTable + 1) % objectToEnable.Length;
		} else if (challengeName == "VoitureSale") {
			objectToEnable2.SetActive (false);
			MiniGameData.Instance.pDatas.Clear ();
		} else if (challengeName == "Sink") {
			objectToEnable [0].SetActive (false);
			objectToEnable2.SetActive (true);
		} else if (challengeName == "Snowman") {
			for (int i = 0; i < objectToEnable.Length; i++) {
				objectToEnable [i].SetActive (false);
			}
			// Every entry except the last is used as an object index; entry 4 is also spawned,
			// without the effect, unless it equals 24.
			for (int i = 0; i < MiniGameData.Instance.pDatas.Count - 1; i++) {
				if (indActive.Count <= i)
					indActive.Add ((int)MiniGameData.Instance.pDatas [i]);
				else
					indActive [i] = (int)MiniGameData.Instance.pDatas [i];
				objectToEnable [indActive [i]].SetActive (true);
			}
			if ((int)MiniGameData.Instance.pDatas [4] != 24) {	
				StartCoroutine (Spawner (4, false));
			}
			objectToEnable2.SetActive (true);
		}
		challengeDone = false;
	}

    public void ChallengeAborted()
    {
        if (challengeName == "Igloo")
        {
            objectToEnable2.SetActive(true);
        }
        else if (challengeName == "Snowman")
        {
            for (int i = 0; i < indActive.Count; i++)
                objectToEnable[indActive[i]].SetActive(true);
        }
        MiniGameData.Instance.pDatas.Clear();

        challengeDone = false;
    }

    /// <summary>
    /// Prunes destroyed entries, then reports whether a spawned object already has this name.
    /// </summary>
    private bool HaveObj(string str)
    {
        for (int i = 0; i < instObj.Count; i++)
        {
            if (instObj[i] == null)
                instObj.RemoveAt(i);
        }
        foreach (var obj in instObj)
        {
            if (obj != null)
            {
                if (obj.name == str)
                    return true;
            }
        }
        return false;
    }


    private IEnumerator Spawner(int index, bool fx=true)
    {
        // pDatas has to keep the selection through this wait, because the index is read
        // afterwards.
        yield return new WaitForSeconds(delayEnd);

        // Only one live copy per prefab name is spawned.
        if (HaveObj(objectToEnable[(int)MiniGameData.Instance.pDatas[index]].name) == false)
        {

            if (fx)
            {
                Instantiate(spawnerFX, popPosition.position, spawnerFX.transform.rotation);
            }
            GameObject spawned = (GameObject)Instantiate(objectToEnable[(int)MiniGameData.Instance.pDatas[index]], popPosition.position, objectToEnable[(int)MiniGameData.Instance.pDatas[index]].transform.rotation);
            // Change layer reference
            Transform parent = gameObject.transform;
          
           // Puts the spawned object on the "ObjetsInside" layer when this launcher's layer name
           // contains "Inside".
           if(LayerMask.LayerToName(gameObject.layer).Contains("Inside") == true)
            {

                spawned.GetComponent<OrderMe>().DelayLayer("ObjetsInside");
				spawned.layer = LayerMask.NameToLayer("ObjetsInside");

            }
           // Registers the object with the nearest ancestor that holds a NightByBlocks, if any.
           while (parent != null && parent.GetComponent<NightByBlocks>() == null)
               parent = parent.parent;
           if (parent)
               parent.GetComponent<NightByBlocks>().AddObject(spawned);

           spawned.SetActive(true);

           // Strips the 7-character "(Clone)" suffix that Instantiate adds, so names match the
           // prefab for HaveObj.
           spawned.name = spawned.name.Substring(0, spawned.name.Length - 7);

            instObj.Add(spawned);
            if (objScript != null)
                objScript.TriggerBack(spawned, true);
        }
        
        // Clears pDatas even when nothing was spawned.
        MiniGameData.Instance.pDatas.Clear();
    }

    private IEnumerator WaitSnowMan(float time)
    {
        yield return new WaitForSeconds(time);
        for (int i = 0; i < objectToEnable.Length; i++)
        {
            // Only active objects are recorded, and they are appended to indActive.
            if (objectToEnable[i].activeSelf)
            {
                indActive.Add(i);
                objectToEnable[i].SetActive(false);
            }
        }
    }

    private IEnumerator IglooDisabler()
    {
        yield return new WaitForSeconds(delayEnd);
        for (int i = 0; i < objectToEnable.Length; i++)
        {
            objectToEnable[i].SetActive(false);
        }
        objectToEnable2.SetActive(false);
    }
    
}
