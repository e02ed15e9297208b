using UnityEngine;

/// <summary>
/// Floor under a character, found by the floor's tag, then by its layer name; the value goes to
/// the animator's FloorType. Inside floors are always 1, and on 5 nothing is picked up.
/// </summary>
public enum Floor
{
	Grass = 0,
	HouseInside = 1,
	HouseOutside = 2,
	Mud = 3,
	Water = 5
}
