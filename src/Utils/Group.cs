/*
 * Serializable data record that groups GameObjects with two flags and two strings, editable in the
 * Unity inspector; it holds no behaviour.
 */
using UnityEngine;

namespace Utils
{
    [System.Serializable]
    public class Group
    {
        public System.Collections.Generic.List<GameObject> objects;
        public bool active;
        public bool desactive;
        public string animTrigger;
        public string functionName;
    }
}
