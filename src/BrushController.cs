using UnityEngine;

/// <summary>
/// Has no behaviour.
/// </summary>
public class BrushController : MonoBehaviour
{




    void Start()
        {
            
        }
        

        // Update is called once per frame
        void Update()
        {

        
    }
}
