using UnityEngine;


// Use to set the oreder of a particle system in a layer (the renderer is here to organise the order of a particle using the layer order)
public class SetParticleOrder : MonoBehaviour {

    int orderInLayer;
    Renderer rend;

    // Use this for initialization
    void Start()
    {
        // The saved order is never used afterwards. Only the inspector values apply.
        orderInLayer = this.gameObject.renderer.sortingOrder;
        rend = this.gameObject.particleSystem.renderer;
        rend.sortingLayerName = layerName;
        rend.sortingOrder = sortingOrder;
    }
    public int sortingOrder;
    public string layerName;
}
