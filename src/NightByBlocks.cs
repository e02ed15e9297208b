/*
 * Tints a block's outside objects for day or night and tracks which movable objects belong to
 * which block. At Start the block registers with GSeason, collects its ChangeLight children and
 * applies the night or day colour and light state. SwitchColor walks an object tree, choosing a
 * colour by tag, layer and owner. Most renderers get a shared tinted material cached per material
 * name and colour, while Floor and FX objects get their own. The 2D triggers hand objects with an
 * ObjectAttach between blocks and place one that leaves past the edge markers at the near edge of
 * the neighbouring block.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class NightByBlocks : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> OutsideObjects;
    /// <summary>
    /// Objects with an ObjectAttach currently in this block; they are recoloured with the night
    /// flag so owner and layer can pick their tint.
    /// </summary>
    public List<GameObject> TmpOutsideObjects;
    private ChangeLight[] pLights;

    public ChangeLight[] BlocksLights
    {
        get { return pLights; }
    }

    /// <summary>
    /// Static, so the tinted materials are shared by every block. Objects with the same material
    /// that end up with the same tint share one material instance.
    /// </summary>
    private static Dictionary<string, Material> colorData;
    /// <summary>
    /// Until Start sets it, -1 matches no object's layer.
    /// </summary>
    private int playerOutsideLayerID = -1;

    void Start()
    {
        GSeason.Instance.ReferenceNewBlock(this);
        playerOutsideLayerID = LayerMask.NameToLayer("CharacterOutside");
        pLights = gameObject.GetComponentsInChildren<ChangeLight>(true);
        if (GSeason.Instance.IsNight)
        {
            SwitchColor(GSeason.Instance.LightOutsideByNight);
            foreach (ChangeLight pLight in pLights)
            {
                pLight.TurnLightOn();
            }
        }
        else
        {
            SwitchColor(GSeason.Instance.LightByDay);
            foreach (ChangeLight pLight in pLights)
            {
                pLight.TurnLightOff();
            }
        }
        // SwitchColor also creates the cache when it is missing, so the calls above do not depend
        // on this line.
        if (colorData == null)
        {
            colorData = new Dictionary<string, Material>();
        }
    }

    public void SwitchColor(Color pColorTarget)
    {
        foreach (GameObject pRoot in OutsideObjects)
        {
            SwitchColor(pRoot, pColorTarget);
        }
        foreach (GameObject pRoot in TmpOutsideObjects)
        {
            SwitchColor(pRoot, pColorTarget, GSeason.Instance.IsNight);
        }
    }

    public void SwitchColor(GameObject pRoot, Color pColorTarget, bool bfChar = false, bool complexObject = false)
    {
        // LighterThanNight objects keep their look, and DiplayDuringNight objects are only shown
        // at night; in both cases their children are not visited.
        if (pRoot == null || pRoot.tag == "LighterThanNight" || pRoot.tag == "DiplayDuringNight")
        {
            if (pRoot != null && pRoot.tag == "DiplayDuringNight")
            {
                if (GSeason.Instance.IsNight)
                {
                    pRoot.SetActive(true);
                }
                else
                {
                    pRoot.SetActive(false);
                }
            }
            return;

        }

        ObjectAttach ObjAttach = pRoot.GetComponent<ObjectAttach>();

        // With the character flag, objects on the CharacterOutside layer or with an owner get the
        // character tint and other attachable objects the object tint; objects without
        // ObjectAttach keep the passed colour.
        if (bfChar)
        {
            if (pRoot.layer == playerOutsideLayerID)
            {
                pColorTarget = GSeason.Instance.characterWithoutLight;
            }
            else if (ObjAttach != null)
            {
                if (ObjAttach != null && ObjAttach.Owner != null)
                {
                    pColorTarget = GSeason.Instance.characterWithoutLight;
                }
                else
                {
                    pColorTarget = GSeason.Instance.objectWithoutLight;
                }
            }
        }

        // Renderers are only changed in play mode; Floor and FX objects are tinted through
        // renderer.material, which gives each its own material instead of a cached shared one.
        if (pRoot.renderer && Application.isPlaying)
        {
            if (pRoot.name.Contains("Floor") || pRoot.name.Contains("FX"))
            {
                pRoot.renderer.material.color = pColorTarget;
            }
            else
            {
                // Colour key with 0 to 100 per channel after the material's name, for example r=0.5,
                // g=0.25, b=1 gives 50 + 2525 + 1020100 = 1022675.
                string key = pRoot.renderer.sharedMaterial.name + "/" + ((int)(pColorTarget.r * 100) + ((int)(pColorTarget.g * 100)) * 101 + ((int)(pColorTarget.b * 100)) * 10201);
                if (colorData == null)
                {
                    colorData = new Dictionary<string, Material>();
                }
                if (!colorData.ContainsKey(key))
                {
                    // The cached material copies the first renderer with that material asking for
                    // that colour; the copy keeps the material's name.
                    Material mat = new Material(pRoot.renderer.sharedMaterial);
                    mat.color = pColorTarget;
                    colorData.Add(key, mat);
                }
                pRoot.renderer.sharedMaterial = colorData[key];
            }
        }
        // Children receive the colour chosen for their parent, so a child of an owned object keeps
        // the character tint unless its own layer or ObjectAttach picks another.
        foreach (Transform child in pRoot.transform)
        {
            SwitchColor(child.gameObject, pColorTarget, bfChar);
        }
    }


    private void OnTriggerEnter2D(Collider2D coll)
    {
        ObjectAttach pAO = coll.gameObject.GetComponent<ObjectAttach>();
        // Grass, food and furniture, objects held by an owner, and objects named Heart or Follow
        // are not claimed by this block.
        if (coll.tag != "Grass" && coll.tag != "Food" && coll.tag != "Furniture" && (pAO == null || pAO.Owner == null) && coll.name != "Heart" && coll.name != "Follow")
        {
            {
                AddObject(coll.gameObject);
            }
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        // Only movable objects tracked here are handled; owned objects, those on furniture and
        // those without ObjectAttach stay where they are.
        if (TmpOutsideObjects.Contains(coll.gameObject))
        {
            BlockSpawnerData pData = GetComponent<BlockSpawnerData>();
            Vector3 pPos = coll.transform.position;
            ObjectAttach pOA = coll.GetComponent<ObjectAttach>();
            if (pOA == null || pOA.Owner != null || pOA.pFurniture != null)
            {
                return;
            }
            if (!(pData.LeftRef.transform.position.x < pPos.x && pPos.x < pData.RightRef.transform.position.x))
            { //si il est hors de la box
                BlockManager pBM = FindObjectOfType<BlockManager>();
                int m_Idx = pData.id;
                // The neighbour index steps one toward the side the object left by and wraps
                // around the block list: with 4 blocks, id 0 leaving left gives -1 and so 3, and
                // id 3 leaving right gives 4 % 4 = 0.
                m_Idx += (int)Mathf.Sign(pPos.x - transform.position.x);
                m_Idx = m_Idx < 0 ? pBM.mInstances.Count - 1 : m_Idx % pBM.mInstances.Count;
                if(pBM.mInstances[m_Idx].gameObject.GetComponent<NightByBlocks>() != null)
                    pBM.mInstances[m_Idx].gameObject.GetComponent<NightByBlocks>().AddObject(coll.gameObject);

                //check if coll.gameObject is near another block
                Transform targetToTP;
                Transform pLeft = pBM.mInstances[m_Idx].GetComponent<BlockSpawnerData>().LeftRef.transform;
                Transform pRight = pBM.mInstances[m_Idx].GetComponent<BlockSpawnerData>().RightRef.transform;
                // An object leaving to the right goes to the neighbour's left marker and one
                // leaving left to its right marker, keeping its y and z.
                if (Mathf.Sign(pPos.x - transform.position.x) > 0)
                {
                    targetToTP = pLeft;
                }
                else
                {
                    targetToTP = pRight;
                }
                {
                    // If the object already lies between the neighbour's markers it is not moved.
                    if (pLeft.transform.position.x < pPos.x && pPos.x < pRight.transform.position.x)
                    {
                        return;
                    }
                }
                coll.gameObject.transform.position = new Vector3(targetToTP.position.x, pPos.y, pPos.z);
            }
        }
    }

    public void AddObject(GameObject pGO)
    {
        if (pGO == null)
            return;
        // Objects without ObjectAttach stay in OutsideObjects; those with one go to the temporary
        // list that the exit trigger works on.
        if (!TmpOutsideObjects.Contains(pGO))
        {
            ObjectAttach pAO = pGO.GetComponent<ObjectAttach>();
            if (pAO == null)
            {
                OutsideObjects.Add(pGO);
            }
            else
            {
                TmpOutsideObjects.Add(pGO);
            }

            // An unowned object is taken off its previous block's temporary list, so one block at
            // a time tracks it.
            if (pAO != null && pAO.Owner == null)
            {
                if(pAO.currentBlock != this)
                {
                    if (pAO.currentBlock != null)
                    {
                        pAO.currentBlock.RemoveObject(pGO);
                    }
                    pAO.currentBlock = this;
                }
            }
    
            // Objects being dragged keep their colour until released; otherwise the tint follows
            // the current night flag.
            if (pAO == null || pAO.IsDraging == false)
            {
                if (GSeason.Instance.IsNight)
                {
                    SwitchColor(pGO, GSeason.Instance.objectWithoutLight, GSeason.Instance.IsNight);
                }
                else
                {
                    SwitchColor(pGO, Color.white, GSeason.Instance.IsNight);
                }
            }
            if (pAO == null || pAO.pFurniture == null)
            {
                pGO.transform.parent = transform;
            }
        }
    }

    /// <summary>
    /// Adds to the permanent list without the duplicate, ownership, drag and parenting steps of
    /// AddObject.
    /// </summary>
    public void AddObjectStatic(GameObject pGO)
    {
        OutsideObjects.Add(pGO);
        SwitchColor(pGO, Color.white, GSeason.Instance.IsNight);
    }

    /// <summary>
    /// ObjectAttach calls this after ownership or room changes to reapply the block's colouring to
    /// one object.
    /// </summary>
    public void Refresh(GameObject pGO)
    {
        SwitchColor(pGO, Color.white, GSeason.Instance.IsNight);
    }

    public void RemoveObject(GameObject pGO)
    {
        TmpOutsideObjects.Remove(pGO);
    }
}
