using UnityEngine;
using System.Collections;

/// <summary>
/// Replaces a stored object with a prefab chosen by name and moves the new object into the same
/// room and storage.
/// </summary>
public class FoodTransformer : MonoBehaviour 
{
	public GameObject[] aliments;

	public Rangement pRangement;

    public void MagicFoodTransformer( ref GameObject pObj)
    {

        GameObject pTemp = null;
        // Objects without a Food tag, and unmatched foods, become entry 24, so aliments needs at
        // least 25 entries.
        if (!pObj.tag.Contains("Food"))
        {
            pTemp = aliments[24];
        }
        else if (pObj.name.Contains("Pinapple"))
            pTemp = aliments[0];
        else if (pObj.name.Contains("Banana"))
            pTemp = aliments[1];
        else if (pObj.name.Contains("Cheese"))
            pTemp = aliments[2];
        else if (pObj.name.Contains("Chocolate"))
            pTemp = aliments[3];
        else if (pObj.name.Contains("Lemon"))
            pTemp = aliments[4];
        else if (pObj.name.Contains("Nut"))
            pTemp = aliments[5];
        else if (pObj.name.Contains("Orange"))
            pTemp = aliments[6];
        else if (pObj.name.Contains("Pear"))
            pTemp = aliments[7];
        else if (pObj.name.Contains("Strawberry"))
            pTemp = aliments[8];
        else if (pObj.name.Contains("Watermelon"))
            pTemp = aliments[9];
        else if (pObj.name.Contains("Potato"))
            pTemp = aliments[10];
        else if (pObj.name.Contains("Bread_C"))
            pTemp = aliments[11];
        else if (pObj.name.Contains("Bread_A"))
            pTemp = aliments[12];
        else if (pObj.name.Contains("Cabbage") || pObj.name.Contains("Leek"))
            pTemp = aliments[13];
        else if (pObj.name.Contains("Pumpkin"))
            pTemp = aliments[14];
        else if (pObj.name.Contains("Turnip"))
            pTemp = aliments[15];
        else if (pObj.name.Contains("Apple"))
            pTemp = aliments[16];
        else if (pObj.name.Contains("Mushroom"))
            pTemp = aliments[17];
        else if (pObj.name.Contains("Tomato"))
            pTemp = aliments[18];
        else if (pObj.name.Contains("Corn"))
            pTemp = aliments[19];
        else if (pObj.name.Contains("Brocoli"))
            pTemp = aliments[20];
        else if (pObj.name.Contains("Carrot"))
            pTemp = aliments[21];
        else if (pObj.name.Contains("Eggplant"))
            pTemp = aliments[22];
        else if (pObj.name.Contains("Bread_B"))
            pTemp = aliments[23];
        else if (pObj.name.Contains("Pooh_Beurk"))
            pTemp = aliments[24];
		else
		{
			pTemp = aliments[24];
		}
        // The object must carry ObjectAttach, and its currentBlock must be set.
        LightDetector temp = pObj.GetComponent<ObjectAttach>().Room;
        if (temp != null)
            temp.Release(pObj);

        // The room is read before destroying the object so the replacement can be added to it.
        NightByBlocks room = pObj.GetComponent<ObjectAttach>().currentBlock;
        room.RemoveObject(pObj);
        pRangement.Release(pObj);
        // Destroyed immediately so it is out of the scene before the new object registers.
        DestroyImmediate(pObj);
        pObj = Instantiate(pTemp) as GameObject;
        // Removes the clone suffix. For "Banana(Clone)" this gives "Banana"; a name without a
        // parenthesis would make Substring throw.
        pObj.name = pObj.name.Substring(0, pObj.name.IndexOf('('));
        room.AddObject(pObj);
        pRangement.TriggerBack(pObj, true);
        StartCoroutine(SetLayer(pObj.GetComponent<SpriteRenderer>()));
    }

    /// <summary>
    /// Set twice at frame ends so the layer holds over anything else changing it after spawning.
    /// </summary>
    IEnumerator SetLayer(SpriteRenderer pRend)
    {
        yield return new WaitForEndOfFrame();
        pRend.sortingLayerName = "HouseFurniture";
        yield return new WaitForEndOfFrame();
        pRend.sortingLayerName = "HouseFurniture";
    }

}
