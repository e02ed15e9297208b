/*
 * Editor-set character data: liked and disliked foods and one instrument it can't play.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterPersonnality : MonoBehaviour {
	
	public List<Food> foodLike;
	public List<Food> foodDislike;
	public MusicalInstrument cantPlayedInstrument;

	// Use this for initialization
	void Start () 
	{
	}
}
