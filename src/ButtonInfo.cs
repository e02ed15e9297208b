/*
 * Enlarges the button to 1.25 times its size while pressed, plays its attached AudioSource and
 * shows popUp; release restores normal scale, but popUp stays shown.
 */
using UnityEngine;

public class ButtonInfo : ExtendedTouchable
{
	[SerializeField]
	private GameObject popUp;

	public override void OnTouch()
	{
		this.transform.localScale = Vector3.one * 1.25f;
		gameObject.audio.Play();

		this.popUp.SetActive(true);
	}

	public override void OnRelease()
	{
		this.transform.localScale = Vector3.one;
	}

	void Start()
	{
		this.transform.localScale = Vector3.one;
	}

}
