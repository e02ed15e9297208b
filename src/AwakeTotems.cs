/*
 * Stores each object passed to AwakeTotem and activates totem every time. GetObj takes out the
 * first stored object whose name contains the given text, or returns null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AwakeTotems : MonoBehaviour
{
	public GameObject totem;
	private List<GameObject> cubes = new List<GameObject>();

	public GameObject GetObj(string name)
	{
		for (int i = 0; i < cubes.Count; i++)
		{
			if (cubes[i].name.Contains(name))
			{
				GameObject obj = cubes[i];
				// Objects are removed when retrieved, so each stored object is returned at most
				// once.
				cubes.RemoveAt(i);
				return obj;
			}
		}
		return null;
    }

	public void AwakeTotem(GameObject obj)
	{
		cubes.Add(obj);
        totem.SetActive(true);
	 }
}
