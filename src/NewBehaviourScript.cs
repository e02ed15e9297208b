/*
 * Public method that switches on the Renderer of the assigned Objet, which the tooltip ties to an
 * animation.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
    [Tooltip("GameObjet dont le renderer doit etre réactivé dans l'animation")]
    public GameObject Objet;

    public void EnableRenderer()
    {
        Objet.renderer.enabled = true;
    }
}
