using UnityEngine;
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

/// <summary>
/// Script à placer sur un objet contenu dans un trigger positionné où on veut un effet de glissement de camera
/// Doit etre deplacable mais n'aura aucun effet, il portera le script suivant.
/// </summary>
public class MoveSmoothCamera : MonoBehaviour {

    public bool sens;
    protected float v;
    private void OnEnable()
    {
        v = 0.0f;
    }

    void Update()
    {
        // Keeps the camera drifting after a drag ends while v decays. The decay is linear per
        // frame and stops once |v| ≤ 0.01.
        if (Mathf.Abs(v) > 0.01f)
        {
            Camera.main.transform.position = new Vector3(Camera.main.transform.position.x + v, Camera.main.transform.position.y, Camera.main.transform.position.z);
            v -= 0.1f * Time.deltaTime * (sens ? 1 : -1);
        }
    }
    /// <summary>
    /// Only a collider with a SimplePanGesture being dragged scrolls the camera.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        SimplePanGesture pan = other.gameObject.GetComponent<SimplePanGesture>();
        if (pan != null && pan.State == Gesture.GestureState.Changed)
        {
            // Pushes the camera and moves the dragged object under the finger so it does not slide
            // off screen.
            v = 5f * Time.deltaTime * (sens ? 1 : -1);
            Camera.main.transform.position = new Vector3(Camera.main.transform.position.x + v, Camera.main.transform.position.y, Camera.main.transform.position.z);
            Vector3 pStartWorldPos = Camera.main.ScreenToWorldPoint(pan.ScreenPosition);
            pStartWorldPos.z = other.gameObject.transform.position.z;
            other.gameObject.transform.position = pStartWorldPos;
        }
    }
}
