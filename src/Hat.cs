using UnityEngine;

/// <summary>
/// Costumes worn on the head, named as the costume objects (looked up by name); 0 is none.
/// </summary>
public enum Hat
{
	None,
	Crown,
	Cap,
	WitchHat,
	Helmet
}
