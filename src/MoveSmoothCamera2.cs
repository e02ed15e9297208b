/*
 * Scrolls the camera sideways while an object with a SimplePanGesture is dragged inside this
 * trigger, moving the background the opposite way and keeping the dragged object under the finger.
 * OnTriggerStay2D sets the speed v and takes one step. Update keeps stepping with v decaying each
 * frame until its size drops to 0.01, and asks the sibling BlockManager to refresh the blocks.
 */
using UnityEngine;
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

/// <summary>
/// Script à placer sur un objet contenu dans un trigger positionné où on veut un effet de glissement de camera
/// Doit etre deplacable mais n'aura aucun effet, il portera le script suivant.
/// </summary>
public class MoveSmoothCamera2 : MonoBehaviour {

    public bool sensIsRight;
    protected float v;
	protected BlockManager blocks;

    private SimplePanGesture compo;
    protected BackGroundMovement bgMove;
    protected float speed = 5f;
    void Awake()
    {
        // Needs a BackGroundMovement on the parent; the BlockManager is optional.
        blocks = transform.parent.GetComponentInChildren<BlockManager>();
        bgMove = transform.parent.GetComponent<BackGroundMovement>();
    }
    private void OnEnable()
    {
        v = 0.0f;
    }

    void Update()
    {
        if (Mathf.Abs(v) > 0.01f)
        {
            Camera.main.transform.position = new Vector3(Camera.main.transform.position.x + v * Time.deltaTime, Camera.main.transform.position.y, Camera.main.transform.position.z);
            bgMove.ChangePosX(-v * Time.deltaTime);
            if (!float.IsNaN(compo.ScreenPosition.x))
            {
                Vector3 pStartWorldPos = Camera.main.ScreenToWorldPoint(compo.ScreenPosition);
                pStartWorldPos.z = compo.gameObject.transform.position.z;
                compo.gameObject.transform.position = pStartWorldPos;
            }

            // With sensIsRight true, v is positive and falls by 0.1 per second, so from 0.1 it
            // stops after about 0.9 seconds.
            v -= 0.1f * Time.deltaTime * (sensIsRight ? 1 : -1);
			if (blocks)
			{
				blocks.UpdateBlocks();
			}
        }
    }
    void OnTriggerStay2D(Collider2D other)
    {
        // Objects whose ObjectAttach has a Storage are ignored.
        if (other.GetComponent<ObjectAttach>() != null && other.GetComponent<ObjectAttach>().Storage != null)
            return;
        compo = other.gameObject.GetComponent<SimplePanGesture>();
        if (compo == null)
        {
            v = 0;
            return;
        }
        if (compo.State == Gesture.GestureState.Changed)
        {
            // Here v is a per-step distance, e.g. 5 * 0.02 = 0.1 units, which Update later
            // multiplies by deltaTime again.
            v = speed * Time.deltaTime * (sensIsRight ? 1 : -1);
            Camera.main.transform.position = new Vector3(Camera.main.transform.position.x + v, Camera.main.transform.position.y, Camera.main.transform.position.z);
            bgMove.ChangePosX(-v);
            Vector3 pStartWorldPos = Camera.main.ScreenToWorldPoint(compo.ScreenPosition);
            pStartWorldPos.z = other.gameObject.transform.position.z;
            other.gameObject.transform.position = pStartWorldPos;
        }
    }
}
