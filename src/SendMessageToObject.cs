/*
 * Forwards a message by name to each target, skipping targets that are inactive in the hierarchy.
 */
using UnityEngine;

public class SendMessageToObject : MonoBehaviour
{
    public GameObject[] target;

    public void SendMessage(string msg)
    {
        for (int i = 0; i < target.Length; i++)
        {
            if(target[i].activeInHierarchy)
                target[i].SendMessage(msg);
        }
    }
}
