/*
 * Replaces a stored object with a food prefab chosen by the object's name. The old object is
 * released from its light room, block and Rangement, then destroyed. A new instance takes its
 * place in the same block and Rangement and is handed back to the caller through the ref
 * parameter.
 */
using UnityEngine;
using System.Collections;

public class FoodTransformer : MonoBehaviour 
{
	public GameObject[] aliments;

	public Rangement pRangement;

    public void MagicFoodTransformer( ref GameObject pObj)
    {

        GameObject pPrefab = null;
        // Objects not tagged Food, and names that match no check, fall to aliments[24], so the
        // array needs at least 25 entries. Checks stop at the first substring match, so a name
        // containing "Pinapple" maps to aliments[0] before the "Apple" check is reached.
        if (!pObj.tag.Contains("Food"))
        {
            pPrefab = aliments[24];
        }
        else if (pObj.name.Contains("Pinapple"))
            pPrefab = aliments[0];
        else if (pObj.name.Contains("Banana"))
            pPrefab = aliments[1];
        else if (pObj.name.Contains("Cheese"))
            pPrefab = aliments[2];
        else if (pObj.name.Contains("Chocolate"))
            pPrefab = aliments[3];
        else if (pObj.name.Contains("Lemon"))
            pPrefab = aliments[4];
        else if (pObj.name.Contains("Nut"))
            pPrefab = aliments[5];
        else if (pObj.name.Contains("Orange"))
            pPrefab = aliments[6];
        else if (pObj.name.Contains("Pear"))
            pPrefab = aliments[7];
        else if (pObj.name.Contains("Strawberry"))
            pPrefab = aliments[8];
        else if (pObj.name.Contains("Watermelon"))
            pPrefab = aliments[9];
        else if (pObj.name.Contains("Potato"))
            pPrefab = aliments[10];
        else if (pObj.name.Contains("Bread_C"))
            pPrefab = aliments[11];
        else if (pObj.name.Contains("Bread_A"))
            pPrefab = aliments[12];
        else if (pObj.name.Contains("Cabbage") || pObj.name.Contains("Leek"))
            pPrefab = aliments[13];
        else if (pObj.name.Contains("Pumpkin"))
            pPrefab = aliments[14];
        else if (pObj.name.Contains("Turnip"))
            pPrefab = aliments[15];
        else if (pObj.name.Contains("Apple"))
            pPrefab = aliments[16];
        else if (pObj.name.Contains("Mushroom"))
            pPrefab = aliments[17];
        else if (pObj.name.Contains("Tomato"))
            pPrefab = aliments[18];
        else if (pObj.name.Contains("Corn"))
            pPrefab = aliments[19];
        else if (pObj.name.Contains("Brocoli"))
            pPrefab = aliments[20];
        else if (pObj.name.Contains("Carrot"))
            pPrefab = aliments[21];
        else if (pObj.name.Contains("Eggplant"))
            pPrefab = aliments[22];
        else if (pObj.name.Contains("Bread_B"))
            pPrefab = aliments[23];
        else if (pObj.name.Contains("Pooh_Beurk"))
            pPrefab = aliments[24];
		else
		{
			pPrefab = aliments[24];
		}
        // The old object's ObjectAttach supplies its LightDetector room, which is released when
        // set, and its NightByBlocks block, which receives the new object below.
        LightDetector lightRoom = pObj.GetComponent<ObjectAttach>().Room;
        if (lightRoom != null)
            lightRoom.Release(pObj);

        NightByBlocks room = pObj.GetComponent<ObjectAttach>().currentBlock;
        room.RemoveObject(pObj);
        pRangement.Release(pObj);
        // DestroyImmediate removes the old object at once, before its replacement is created.
        DestroyImmediate(pObj);
        pObj = Instantiate(pPrefab) as GameObject;
        // Strips the "(Clone)" suffix that Instantiate adds, so an instance of a Pear prefab is
        // named "Pear" again and later name checks still match.
        pObj.name = pObj.name.Substring(0, pObj.name.IndexOf('('));
        room.AddObject(pObj);
        pRangement.TriggerBack(pObj, true);
        StartCoroutine(SetLayer(pObj.GetComponent<SpriteRenderer>()));
    }

    /// <summary>
    /// Sets the sorting layer at the end of each of the next two frames.
    /// </summary>
    IEnumerator SetLayer(SpriteRenderer pRend)
    {
        yield return new WaitForEndOfFrame();
        pRend.sortingLayerName = "HouseFurniture";
        yield return new WaitForEndOfFrame();
        pRend.sortingLayerName = "HouseFurniture";
    }

}
