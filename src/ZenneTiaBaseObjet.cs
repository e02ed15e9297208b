/*
 * Empty MonoBehaviour base shared by the Instrument, Mobilier and Objet subclasses.
 */
using UnityEngine;

public class ZenneTiaBaseObjet : MonoBehaviour {

}
