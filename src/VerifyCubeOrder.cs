using UnityEngine;

public class VerifyCubeOrder : MonoBehaviour
{
	public GameObject objectUpon;//for the demo, we write on the id or the renderer which one need to be upon
	
	private Bounds bounds1;
	private Bounds bounds2;
	
	private Collider2D coll1;
	private Collider2D coll2;
	

	public GameObject check;
	private bool oneTime;

	void Start () {
		// Bounds are copied once at start, so later movement is not seen.
		bounds1 = objectUpon.renderer.bounds;
		bounds2 = gameObject.renderer.bounds;
		
		coll1 = objectUpon.collider2D;
		coll2 = gameObject.collider2D;
	}
	
	void Update () {

	// The overlap is tested only on the first frame, so the counter rises at most once.
	if(!oneTime)
	{
		if (bounds1.Intersects(bounds2)) {
			Debug.Log("collision !!");
			check.GetComponent<CheckCubes>().counter++;
		}
		
		oneTime = true;
	}
	}
}
