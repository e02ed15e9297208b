/*
 * Shows one of two sets of objects depending on the character present. pObjOther starts visible
 * and pObjCochon hidden. One physics step after CharacterEnter is called, the name of
 * characterInteraction's first child decides which set is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class GroupsObject
{
    public Echaracter character;
    public GameObject[] objects;
}

public class EnableObjectWithCharacter : MonoBehaviour
{
    Echaracter lastChar = Echaracter.None;
    public List<GameObject> pObjCochon;
    public List<GameObject> pObjOther;

    public CharacterInteraction characterInteraction;

    void Start()
    {
        foreach (GameObject go in pObjCochon)
        {
            go.SetActive(false);
        }

        foreach (GameObject go in pObjOther)
        {
            go.SetActive(true);
        }
    }

    void SwitchObjects(string pChar)
    {
        foreach (GameObject go in pObjCochon)
        {
            // Only the exact name "Cochon" shows this set; any other name shows pObjOther instead.
            go.SetActive(pChar == "Cochon");
        }

        foreach (GameObject go in pObjOther)
        {
            go.SetActive(pChar != "Cochon");
        }
    }

    void CharacterEnter()
    {
        StartCoroutine(Delay());
    }

    IEnumerator Delay()
    {
        yield return new WaitForFixedUpdate();
        SwitchObjects(characterInteraction.transform.GetChild(0).name);
    }
}
