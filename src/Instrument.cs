using UnityEngine;

/// <summary>
/// Marker subclass of ZenneTiaBaseObjet with no behaviour of its own.
/// </summary>
public class Instrument : ZenneTiaBaseObjet {

	public Instrument()
	{

	}

}
