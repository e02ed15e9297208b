/*
 * Declares two empty object kinds that add nothing to ZenneTiaBaseObjet.
 */
using UnityEngine;

#region Class Deguisement

public class Deguisement : ZenneTiaBaseObjet
{
}

#endregion
#region Class Divers

public class Divers : ZenneTiaBaseObjet
{
}

#endregion
