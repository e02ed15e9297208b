using UnityEngine;

/// <summary>
/// The five characters, named as their objects; None is no character.
/// </summary>
public enum Echaracter
{
	None,
	Cochon,
	Ecureuil,
	Lapin,
	Pango,
	Renard
}
