/*
 * Runs a screen transition on pTarget by stepping the material's _Ttime value every frame, then
 * calls an optional callback once the value leaves its range. Intro counts down from 1.4. Outro
 * counts up from 0.1 and hides pTarget when it finishes. When returning from a mini-game, it waits
 * out the rest of the transition time before ending the challenge and playing Outro.
 */
using UnityEngine;
using System;
using System.Collections;

public class CameraFade : MonoBehaviour
{
    public GameObject pTarget;
    public System.Action callBack;

    float currentPosition;
    bool isRunning;

    private float timeTransition = 1.5f;
    public Color transColor;

    float speed = 1.0f;

    /// <summary>
    /// Direction of the transition: -1 counts down and 1 counts up.
    /// </summary>
    float t = -1;

    public void Intro()
    {

        pTarget.SetActive(true);
        pTarget.renderer.materials[0].SetColor("_Color", transColor);

        t = -1;

        currentPosition = 1.4f;
        isRunning = true;
        callBack = null;

        // Calling Update directly applies the first value in the same frame.
        Update();
    }
    public void Outro()
    {
        
        pTarget.SetActive(true);
        pTarget.renderer.materials[0].SetColor("_Color", transColor);

        t = 1;

        currentPosition = 0.1f;
        isRunning = true;
        callBack = null;

        Update();

    }
    public void Launch(System.Action pAct)
    {

        callBack = pAct;

        t *= t;

        if (t < 0.0f)
        {
            currentPosition = 1.4f;
        }
        else
        {
            currentPosition = 0.1f;
        }
        isRunning = true;

    }


    void Update()
    {
        if (isRunning)
        {
            currentPosition += Time.deltaTime * t * speed;
            pTarget.renderer.materials[0].SetFloat("_Ttime", currentPosition);

            // Example at speed 1: Intro from 1.4 ends after about 1.4 s, and Outro from 0.1 ends
            // after about 1.5 s.
            if (currentPosition < 0.0f || currentPosition > 1.6f)
            {

                isRunning = false;
                if (t > 0.0f)
                {
                    pTarget.SetActive(false);
                }
                if (callBack != null)
                    callBack();
            }

        }
    }




    public void BackFromMiniGame()
    {
        gameObject.SetActive(true);
        camera.enabled = false;

        StartCoroutine(TransitionBackFromMiniGame());

    }

    IEnumerator TransitionBackFromMiniGame()
    {

        // Example: if the transition began 0.5 s ago, this waits 1.5 - 0.5 = 1 s; once 1.5 s have
        // passed it doesn't wait at all.
        float waitDelay = timeTransition - (Time.time - MiniGameData.Instance.StartTrasitionTimer);

        if (waitDelay > 0.0f)
        {
            yield return new WaitForSeconds(waitDelay);
        }
        MiniGameData.Instance.EndChallenge();
        camera.enabled = true;
        Outro();
        isRunning = true;

        // The mini-game UI comes back one second after the Outro starts.
        yield return new WaitForSeconds(1);
        MiniGameData.Instance.myUI.SetActive(true);
    }
}
