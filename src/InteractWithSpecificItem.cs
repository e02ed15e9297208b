/*
 * When an object listed in ScriptCafe2's ItemsToWait enters the 2D trigger, this fires an Animator
 * trigger named after it, then destroys or hides it as ScriptCafe2's flags ask.
 */
using UnityEngine;

public class InteractWithSpecificItem : MonoBehaviour {
    public void OnTriggerEnter2D(Collider2D other)
    {
        if (gameObject.GetComponent<ScriptCafe2>().ItemsToWait.Contains(other.gameObject))
        {
            // The trigger name drops the "(Clone)" suffix, so spawned copies fire the same trigger
            // as the prefab.
            gameObject.GetComponent<Animator>().SetTrigger(other.gameObject.GetGameObjectName());
            if (gameObject.GetComponent<ScriptCafe2>().MustBeDestroyed)
                Destroy(other.gameObject);
            if (gameObject.GetComponent<ScriptCafe2>().MustBeHidden)
                other.gameObject.SetActive(false);
        }
    }
}
