using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
/// <summary>
/// While panned, the whole tree draws on the "UI" sorting layer. On completion it returns to the
/// layer captured at enable.
/// </summary>
public class DragAndDropOnFrontLayer : MonoBehaviour
{
    //Store the initial Sorting Layer
    private string initSortingLayerName;

    //Register to the OnPan Event
    public void OnEnable()
    {
        // Needs a SimplePanGesture on the same object. The restore layer is captured again on
        // every enable.
        gameObject.GetComponent<SimplePanGesture>().Panned += PanStartedHandler;
        gameObject.GetComponent<SimplePanGesture>().PanCompleted += HandlePanCompleted;
        //Keep track of the current SortingLayer
        initSortingLayerName = gameObject.GetSortingLayerRecursive();
    }

    //Set back the original sorting layer Name
    private void HandlePanCompleted(object sender, System.EventArgs e)
    {
        gameObject.SetLayerRecursive(initSortingLayerName);
    }

    //Deregister
    public void OnDisable()
    {
        gameObject.GetComponent<SimplePanGesture>().Panned -= PanStartedHandler;
        gameObject.GetComponent<SimplePanGesture>().PanCompleted -= HandlePanCompleted;
    }

    //OnPan new SortingLayerName
    public void PanStartedHandler(object sender, System.EventArgs e)
    {
        // Runs on each pan update, re-applying the same layer.
        gameObject.SetLayerRecursive("UI");
    }
}
