/*
 * When the mini-game challenge completes, waits two seconds, then spawns LetterToPop at the
 * inherited popPosition with an upward impulse and a spin, and clears the shared MiniGameData
 * entries.
 */
using UnityEngine;
using System.Collections;

public class LetterMiniGameLauncher : MiniGameLauncherTouch 
{
    public GameObject LetterToPop;
    public float torque = 20;
    public float force = 20;


    public override void ChallengeComplet()
    {
       string s = "Home_Renard";

       if ((int)MiniGameData.Instance.pDatas[0] == 0)
       {
           s = "Home_Cochon";
       }
       else if ((int)MiniGameData.Instance.pDatas[0] == 1)
       {
           s = "Home_Ecureuil";
       }
       else if ((int)MiniGameData.Instance.pDatas[0] == 2)
       {
           s = "Home_Lapin";
       }
       else if ((int)MiniGameData.Instance.pDatas[0] == 3)
       {
           s = "Home_Pango";
       }
       StartCoroutine(LaunchLetter());
    }

    IEnumerator LaunchLetter()
    {
        yield return new WaitForSeconds(2);
       
        GameObject pLetter = Instantiate(LetterToPop, popPosition.position, LetterToPop.transform.rotation) as GameObject;
        // ForceMode2D.Impulse applies the whole force in one step, while angularVelocity is set
        // directly rather than added.
        pLetter.rigidbody2D.AddForce(Vector2.up * force, ForceMode2D.Impulse);
        pLetter.rigidbody2D.angularVelocity = torque;
        // The data is cleared only here, two seconds after ChallengeComplet has read its first
        // entry.
        MiniGameData.Instance.pDatas.Clear();
    }
    
}
