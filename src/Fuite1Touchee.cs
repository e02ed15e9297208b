/*
 * Reports only the first touch on a leak to the PlaceFuite on its parent, passing the id that
 * PlaceFuite assigned through createID.
 */
using UnityEngine;

public class Fuite1Touchee : ExtendedTouchable {

	bool touched = false;
	[SerializeField]
	private int id;
	PlaceFuite place;


	public void createID( int id){
		this.id = id;
	}

	void Start(){
		place = transform.parent.GetComponent<PlaceFuite> ();
	}

	public override void OnTouch () {
		if(!touched){
			touched = true;
			place.isTouchee(id);
		}
	}

	public override void OnRelease(){}
}
