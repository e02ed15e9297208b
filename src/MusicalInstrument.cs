using UnityEngine;

/// <summary>
/// Instruments, named as the instrument objects (looked up by name); 0 is none.
/// </summary>
public enum MusicalInstrument
{
	None,
	Guitar,
	Drum,
	Trumpet,
	Flute
}
