/*
 * On each enable, sends message to the object found by objectName, passing this GameObject as the
 * argument.
 */
using UnityEngine;

public class SendMessageOnEnable : MonoBehaviour
{
    public string objectName = string.Empty;
    public string message = "AwakeTotem";

    void OnEnable()
    {
        GameObject.Find(objectName).SendMessage(message,this.gameObject);
    }
}
