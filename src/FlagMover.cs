/*
 * Moves a flag between posDown and posUp as a helm is turned. Each LateUpdate reads the helm's
 * rotation from RotateHelm, turns it into a fraction of the full path, clamps the target between
 * the two anchors and eases the flag toward it. A moving sound plays while the flag is between the
 * ends. At an end a stuck sound plays and LockRotation is called with the direction of the turn.
 */
using UnityEngine;

public class FlagMover : MonoBehaviour {
	public Transform posUp;
	public Transform posDown;
	[Tooltip ("Depart du drapeau")]
	public Transform startPos;
	
	[Tooltip ("GameObject de la roue")]
	public GameObject helm;
	
	public AudioClip movingSound;
	public AudioClip stuckSound;
	
	AudioSource src;
	
	RotateHelm rotate;
	float previousRotate;
	
	[Tooltip ("Nombre de tour de roue necessaire pour faire le mouvement entier")]
	public int nbTour = 4;
	[Tooltip ("Facteur de vitesse, plus il est faible, plus la descente est rapide")]
	public float speedFactor = 20f;
	
	Vector2 flagNewPos = new Vector2();
	
	bool stuck = true;

	// Use this for initialization
	void Start () {
		//handle audio system
		src = GetComponent<AudioSource>();
		if (!src){
			src = gameObject.AddComponent<AudioSource>();
		}
		gameObject.transform.position = new Vector3(startPos.position.x,startPos.position.y,gameObject.transform.position.z);
		flagNewPos = startPos.position;
		
		if (helm != null){
			rotate = helm.GetComponent<RotateHelm>();
		}
	}
	
	/// ajuste la hauteur en fonction de la rotation	
	void AdjustHeight(float temp){
		float heightUpDown = posUp.position.y - posDown.position.y;
		float wideUpDown = posUp.position.x - posDown.position.x;
		// Converts degrees into a percentage of nbTour full turns. With nbTour 4, a 144-degree
		// turn gives 144*100/1440 = 10, which moves the flag a tenth of the way.
		temp = (temp*100)/(360*nbTour);
		// Each axis is clamped separately, capped at posUp above and at posDown below.
		flagNewPos = new Vector2(
			flagNewPos.x + wideUpDown * temp/100 > posUp.position.x ? posUp.position.x : flagNewPos.x + wideUpDown * temp/100 < posDown.position.x ? posDown.position.x : flagNewPos.x + wideUpDown * temp/100,
			flagNewPos.y + heightUpDown * temp/100 > posUp.position.y ? posUp.position.y : flagNewPos.y + heightUpDown * temp/100 < posDown.position.y ? posDown.position.y : flagNewPos.y + heightUpDown * temp/100);
	}
	
	//the transition between up and down position is smooth, we have to use the LateUpdate
	void LateUpdate () {
		//calc the rotation of the vol
		float helmRotation = rotate.GetRotation();

		if (helmRotation != 0){
			AdjustHeight(helmRotation);
			
			//system for sound music
			if ((!src.isPlaying || stuck)  && flagNewPos.x != posUp.position.x && flagNewPos.x != posDown.position.x){
				stuck = false;
				if (src.clip != movingSound){
					src.clip = movingSound;
				}
				src.Play();
				rotate.LockRotation(RotateHelm.e_move.NONE);
			}else if ((!src.isPlaying || !stuck) && (flagNewPos.x == posUp.position.x || flagNewPos.x == posDown.position.x)){
				if (helmRotation < 0)
					rotate.LockRotation(RotateHelm.e_move.LEFT);
				else
					rotate.LockRotation(RotateHelm.e_move.RIGHT);
				stuck = true;
				if (src.clip != stuckSound){
					src.clip = stuckSound;
				}
				src.Play();
			}	
		}else{
			if (src.clip != stuckSound){
				src.Stop();
			}
		}
		//smooth transition
		gameObject.transform.position = Vector3.Lerp(gameObject.transform.position,new Vector3(flagNewPos.x,flagNewPos.y,gameObject.transform.position.z),Time.deltaTime*speedFactor);
	}
}
