using TouchScript.Gestures;
using UnityEngine;

/// <summary>
/// Called when im a rangement and a characters click on me
/// I Change Sprite, enable a particle, desactivate collider,
/// desactivate gravity, Enble a monobehaviour if im on.
/// After xx seconds I'll also destroy.
/// </summary>
public class ChangeSpriteAndDestroyOnTouch : AutoDestroyOnTouch
{
	public Sprite futureSprite;

	/// <summary>
	/// Expects the sprite on the first child; the collider is turned off and the body slowed so the
	/// item drifts down gently before the base class destroys it.
	/// </summary>
	public override void OnTouch()
	{
		SpriteRenderer render = transform.GetChild(0).GetComponent<SpriteRenderer>();
		render.sprite = futureSprite;

		collider2D.enabled = false; 
		rigidbody2D.gravityScale = 0.1f;
		rigidbody2D.mass = 1f;
		rigidbody2D.velocity = Vector2.zero;

		base.OnTouch();
		// Tinted after the base call so the new sprite matches unlit objects.
		render.color = GSeason.Instance.objectWithoutLight;
	}
}
