using UnityEngine;

/// <summary>
/// Tools a character can hold, named as the tool objects (looked up by name); 0 is none.
/// </summary>
public enum Tools
{
	None,
	Rake,
	Hammer,
	Broom,
	Shovel
}
