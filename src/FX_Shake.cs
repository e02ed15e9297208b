/*
 * Shakes the main camera. Shake records the camera's pose and sets intensity. Each Update then
 * offsets position and rotation by random amounts scaled by intensity and lowers intensity by
 * shake_decay, restoring the pose once it reaches zero. Disabling mid-shake also restores the
 * pose.
 */
using UnityEngine;

public class FX_Shake : MonoBehaviour {

	[Tooltip ("Commence l'effet automatiquemen\n sinon il faut appeler la fonction <Shake>")]
	public bool autostart;
	[Tooltip ("Intensité initiale (pa défaut 0.3)")]
	public float shake_intensity = 0.3f;
	[Tooltip ("Vitesse de décroissance (par défaut 0.002)")]
	public float shake_decay = 0.002f;
	public bool restartable;
	protected float intensity;
	private Vector3 originPosition;
	private Quaternion originRotation;
	protected bool shaking;
	
	void OnEnable() {
		intensity = 0;
		shaking = false;
	}
	
	void OnDisable() {
		if (shaking) {
			Camera.main.transform.position = originPosition;
			Camera.main.transform.rotation = originRotation;
		}
	}
	
	void Start () {
		shaking = false;	
		if (autostart) Shake();
	}
	
	void Update () {
		if (shaking) {
			Camera.main.transform.position = originPosition + Random.insideUnitSphere * intensity;
			Camera.main.transform.rotation = new Quaternion(
				originRotation.x + Random.Range (-intensity,intensity)*.2f,
				originRotation.y + Random.Range (-intensity,intensity)*.2f,
				originRotation.z + Random.Range (-intensity,intensity)*.2f,
				originRotation.w + Random.Range (-intensity,intensity)*.2f);
			// Decay is per frame, not per second: with the defaults, 0.3 / 0.002 = 150 frames,
			// about 2.5 seconds at 60 fps.
			intensity -= shake_decay;
			if (intensity <= 0) {
				shaking = false;
				Camera.main.transform.position = originPosition;
				Camera.main.transform.rotation = originRotation;
			}
		}
	}
	
	public void Shake () {
		// During a shake, intensity is reset only when restartable is set. The stored origin is
		// kept, so the camera still returns to its pose from before the shake.
		if (!shaking || restartable) {
			intensity = shake_intensity;
		}
		if (!shaking) {
			originPosition = Camera.main.transform.position;
			originRotation = Camera.main.transform.rotation;
			shaking = true;			
		}
	}
	public void CameraEpaule(){
		restartable=true;
		// A running shake puts the camera back first; clearing shaking then makes Shake capture
		// the camera's pose as the new origin.
		if (shaking) {
			Camera.main.transform.position = originPosition;
			Camera.main.transform.rotation = originRotation;
		}
		shaking = false;
		shake_intensity = 0.3f;
		shake_decay= 0.002f;
		Shake();
	}
}
