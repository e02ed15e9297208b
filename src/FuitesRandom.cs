/*
 * Places each leak on a distinct random child Transform of transformConteneur and deactivates that
 * child. already holds the index chosen for each leak so far. It is prefilled with -1 so that
 * unfilled entries never match a real index.
 */
using UnityEngine;

public class FuitesRandom : MonoBehaviour {

	[Tooltip("Leaks Array")]
	public GameObject[] fuites;
	[Tooltip("Leaks position transforms conteneur")]
	public GameObject transformConteneur;
	private Transform[] quads;
	private int[] already;


	// Use this for initialization
	void Start () {
		quads = transformConteneur.GetComponentsInChildren<Transform>();
		already = new int[fuites.Length];
		for(int i = 0; i < already.Length; i ++){
			already[i] = -1;
		}
		for(int i = 0; i < fuites.Length; i ++){
			already[i] = changeLocation(fuites[i]);
		}
	}
	
		public int changeLocation (GameObject fuite) {
		bool check = false;
		int index = -1;
		while(!check){
			check = true;
			// The range starts at 1 to skip index 0, the container's own Transform as returned by
			// GetComponentsInChildren. A clash with any index in already forces another draw, so
			// the container needs at least one free child per leak.
			index = Random.Range(1,quads.Length);
			for(int i = 0; i < already.Length; i++){
				if(index == already[i]){
					check = false;
				}
			}
		}
		fuite.transform.position = quads[index].position;
		quads[index].gameObject.SetActive(false);

		return index;
	}
}
