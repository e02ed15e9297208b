using UnityEngine;

public class ScreenCapButton : Touchable {

	public Camera cam;
	
	bool takeShot;
	bool isFlashOn;
	
	[SerializeField]
	SpriteRenderer flash;
	
	public float fadeSpeed = 1.0f;
	public float fadeTime = 1.0f;
	 
	// Use this for initialization
	void Start () {
	
		flash.color = new Color(1,1,1,0);
		
	}
	
	public override void OnTouch(){
		
		gameObject.audio.Play();
		cam.enabled =true;
		flash.enabled =true;
		
		takeShot = true;
		isFlashOn = true;
	}
	
	void Update () {
		
		if(isFlashOn){
			float transparency = Mathf.SmoothDamp(flash.color.a, 1f , ref fadeSpeed, fadeTime);
			flash.color = new Color(1,1,1,transparency);
			
			// SmoothDamp only nears 1, so the flash is set full once it is within a thousandth.
			if(flash.color.a > 0.999f)   {
				flash.color = Color.white;
				isFlashOn = false;
				
			}
		}
	}
	
	/// <summary>
	/// takeShot is never cleared here, so once pressed this stays true.
	/// </summary>
	public bool isButtonHit(){
		if(takeShot)
		{
			return true;
		}
		
		return false;

		
	}
}
