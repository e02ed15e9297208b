/*
 * Ends the table-setting mini-game. Once count reaches 5, it drops the meal chosen in MiniGameData
 * onto the sphere and plays the win effect and sounds. Two seconds later it ends the challenge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TouchScript.Gestures;

public class FinAtelierCouvert : MonoBehaviour
{

    public GameObject[] couverts;
    [SerializeField]
    private GameObject[] repas;
    private GameObject currentRepas;
    private int index;
    public GameObject sphere;
    public int count;
    private bool oneTime;
    public GameObject winFX;
    public GameObject winSound;
    public GameObject chuteSound;
    public GameObject bnt_home;
    private float delayEnd = 2.0f;

    public void Update()
    {
        // oneTime keeps the ending from running again while count stays at 5.
        if (count == 5 && !oneTime)
        {
            tomberRepas();
            oneTime = true;
        }
    }

    public void tomberRepas()
    {
        // pDatas[0] picks the meal and is left as the only entry in pDatas.
        int pChoice = (int)MiniGameData.Instance.pDatas[0];
        MiniGameData.Instance.pDatas.Clear();
        MiniGameData.Instance.pDatas.Add( pChoice );

        currentRepas = repas[pChoice];
        changeLocation();
    }

    public void changeLocation()
    {
        // The home button is hidden while the ending plays.
        bnt_home.SetActive( false );
        winFX.SetActive( true );
        winSound.audio.Play();

        currentRepas.transform.position = sphere.transform.position;
        currentRepas.GetComponent<Animator>().SetTrigger("Activate");
        chuteSound.audio.PlayDelayed( 0.3f );
        StartCoroutine( End() );
    }
    IEnumerator End()
    {
        yield return new WaitForSeconds( delayEnd );
        MiniGameData.Instance.TransitionEndChallenge();
    }
}
