/*
 * Scrolls the main camera horizontally with a pan gesture over a row of instantiated blocks. Start
 * places NbBlocs copies taken in turn from Blocs, starting at x = -17.7, and keeps them in
 * mInstances, which OnDestroy destroys. flickedHandler runs on every pan state change and moves
 * the target position end by the opposite of the horizontal delta. While the pan is active, Update
 * snaps the camera to end; once the pan is idle, it pushes the camera's Rigidbody2D with a
 * decaying force. A PanGesture on the same object and a main camera are required, and the coast
 * also needs a Rigidbody2D on that camera.
 */
using System.Collections.Generic;

using UnityEngine;

public class Scroller : MonoBehaviour
{
    private bool transition;
    private float elapsed;
    private Vector3 begin;
    private Vector3 end;
    private Vector3 previousNext;
    private Vector3 posCameraInitiale;
    private bool goVitesse;

    private float duration = 1.0f;
    public GameObject[] Blocs;
    private int index = -1;


    public float MaxX = 35.4f;
    public float MinX = -35.4f;
    public float BlocSize = 50;
    public float coef = 500f;
    private float coefStart;
    public int NbBlocs = 3;

    public float ScaleZ = 1.1f;

    private List<GameObject> mInstances = new List<GameObject>();

    /// <summary>
    /// Wraps index by one step only: -1 becomes NbBlocs - 1 and NbBlocs becomes 0, so with NbBlocs
    /// = 3 an index of -1 picks Blocs[2]. The wrap is measured against NbBlocs while the lookup is
    /// in Blocs. A null entry gives an empty GameObject at blocPos, so the row keeps its spacing.
    /// </summary>
    private GameObject CreateNewBlocInstance(int index, Vector3 blocPos)
    {
        if (index < 0)
        {
            index = NbBlocs - 1;
        }
        else if (index > NbBlocs - 1)
        {
            index = 0;
        }
        GameObject go = null;
        if (Blocs[index] != null)
        {
            go = (GameObject)Instantiate(Blocs[index]);
        }
        else
        {
            go = new GameObject();
        }
        go.transform.position = blocPos;
        return go;
    }

    void Start()
    {
        if (Blocs != null && Blocs.Length > 0)
        {
            // First block starts at x = -17.7. Each further one is placed BlocSize to the right.
            Vector3 newBlocPos = new Vector3(-17.7f, 0, 0);

            while(mInstances.Count < NbBlocs)
            {
                // Cycles through the entries of Blocs whatever NbBlocs is.
                index = (index+1) % Blocs.Length;
                GameObject go = CreateNewBlocInstance(index, newBlocPos);
                mInstances.Add(go);
                newBlocPos.x += BlocSize;
            }
        }

        index = 1;
        // Keeps the inspector value of coef, so each new pan can restore it after the halving in
        // Update.
        coefStart = coef;
        previousNext = new Vector3(0, 0, 0);
        // Because end starts at the camera position, the first snap in Update does not move the
        // camera.
        end = Camera.main.transform.position;

    }

    void OnDestroy()
    {
        foreach (GameObject go in mInstances)
        {
            Destroy(go);
        }
        mInstances.Clear();
    }

    void OnEnable()
    {
        // Throws if no PanGesture is on this object. The handler is removed again in OnDisable.
        GetComponent<TouchScript.Gestures.PanGesture>().StateChanged += flickedHandler;

    }

    void OnDisable()
    {
        GetComponent<TouchScript.Gestures.PanGesture>().StateChanged -= flickedHandler;
    }

    // Update is called once per frame
    public void Update()
    {
        // transition is set only by flickedHandler and is cleared once the camera has been snapped
        // to end.
        if (transition)
        {
            TouchScript.Gestures.PanGesture pan = GetComponent<TouchScript.Gestures.PanGesture>();
            if (pan.State == TouchScript.Gestures.Gesture.GestureState.Idle)
            {
                // While the finger is up, the camera is pushed toward the sign of end.x and coef
                // halves each frame (500, 250, 125...), so the coast dies away. The next swipe
                // restores coef.
                if (goVitesse == true && coef > 0)
                {
                    // The direction comes from the sign of end.x, the absolute target position,
                    // not from the swipe: end.x = -3 normalizes to (-1, 0). If end.x is 0, the
                    // vector stays zero and no force is added.
                    Vector2 vInertie = new Vector2(end.x, 0);
                    vInertie.Normalize();
                    Camera.main.rigidbody2D.AddForce(vInertie * coef, ForceMode2D.Force);
                    coef /= 2;
                }
            }
            else
            {
                // While the pan is active, the camera follows end exactly, with no smoothing.
                Camera.main.transform.position = end;
                // Blocks further right than MaxX are only dropped from mInstances; the objects
                // themselves stay in the scene.
                mInstances.RemoveAll(go => 
                    {
                        if (go.transform.position.x > MaxX)
                        {
                            Debug.Log(go.name + " " + go.transform.position);
                            return true;
                        }
                        return false;
                    });
                transition=false;
            }
        }
    }

    private void flickedHandler(object sender, System.EventArgs e)
    {
        TouchScript.Gestures.PanGesture f = GetComponent<TouchScript.Gestures.PanGesture>();

        begin = Camera.main.transform.position;
        // Only the horizontal part of the local delta is used, so vertical pans do not scroll.
        Vector3 variation = new Vector3(f.LocalDeltaPosition.x, 0,0);

        if (f.State == TouchScript.Gestures.Gesture.GestureState.Began)
        {
            posCameraInitiale = Camera.main.transform.position;
            coef = coefStart;
        }

        // Resyncs end with the camera, which may have drifted under the inertia force, so each
        // delta starts from where the camera actually is.
        if (end != Camera.main.transform.position)
        {
            end = Camera.main.transform.position;
        }

        // After the resync, end equals the camera position, so either branch sets end to the
        // camera position minus variation. With the camera at x = 2 and a delta of 0.5, end.x
        // becomes 1.5, so dragging right moves the view left.
        if (f.LocalDeltaPosition.x > 0) // aller à droite
        {
            if ((-f.WorldDeltaPosition.x - previousNext.x) > 0)
            {
                end = Camera.main.transform.position - variation;
            }
            else
            {
                end -= variation;
            }

        }
        else
        {
            if ((-f.WorldDeltaPosition.x - previousNext.x) < 0)
            {
                end = Camera.main.transform.position - variation;
            }
            else
            {
                end -= variation;
            }
        }
        transition = true;
        goVitesse = true;
        // Kept for the direction comparison at the next state change.
        previousNext = f.WorldDeltaPosition;
    }


}
