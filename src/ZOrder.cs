/*
 * Lazily created singleton that sets a GameObject's Z position from a per-layer table and
 * recursively rewrites sorting layers and sorting orders.
 */
using UnityEngine;

public class ZOrder {
    //Orderd by layers
    float[] order = new float[] { 0f, 1f, 1f, 1f, 1f, -11f, 1f, 1f, -10f, -9f, -7f, -8f, -6f, -4f, -5f, -3f, -2f, -1f, 1f, 1f, 1f, 1f, 0f, 0f, 0f };


    // Singleton values
    private ZOrder() {
    
    }
    private static ZOrder instance = null;
    public static ZOrder Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ZOrder();
            }
            return instance;
        }
    }

    //Put Z to the good value
    public void OrderOnZ(GameObject pGO)
    {
        // The layer index selects the Z value, so the layer must be below 25, the table's length;
        // for example, a layer-5 object gets z -11. The position is rewritten only when Z differs.
        if (pGO.transform.position.z != order[pGO.layer])
        {
            pGO.transform.position = new Vector3(pGO.transform.position.x, pGO.transform.position.y, order[pGO.layer]);
        }


    }


    //get layer from tag
    int GetOrder(string[] pLayers, string toFind)
    {
        for (int i = 0; i < pLayers.Length; i++)
        {
            if (pLayers[i] == toFind)
                return i;
        }
        return -1;
    }




    //OnPut Order in layer on each renderer (recursive) -- delta the decation value
    public void OrderInLayer(Transform pObj, int init, string layer,int mod)
    {
        if (pObj.renderer != null)
        {
            // Adds init*mod to the current order, so order 3 with init 1 and mod 2 becomes 5,
            // while mod 0 leaves it unchanged.
            pObj.renderer.sortingOrder = pObj.renderer.sortingOrder + init * mod;

            pObj.renderer.sortingLayerName = layer;
        }
        foreach (Transform child in pObj)
        {
            OrderInLayer(child, init, layer, mod);
        }
    }
}
