/*
 * Each touch paints the camera background with the next backColor entry. The touch after the last
 * entry reruns Start, which restores baseColor and restarts at index 0.
 */
using UnityEngine;

public class ChangeBackColor : Touchable {
	public Color baseColor;
	private Color chosenColor;
	private int n;
	public Camera cameraAtelier;
	public Color[] backColor = new Color[6];
	// Use this for initialization
	void Start(){
			n= 0;
			cameraAtelier.backgroundColor = baseColor;
	}
	public override void OnTouch (){
		if (n >= 0 && n < backColor.Length) {
			chosenColor = backColor[n];
			cameraAtelier.backgroundColor = chosenColor;
			n++;
		} else {
			Start();
		}
	}

	}
