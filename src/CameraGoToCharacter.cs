/*
 * Moves the camera towards a chosen character or vehicle. Characters are let go once reached;
 * vehicles are followed until StopFollowVehicule is called.
 */
using UnityEngine;


public class CameraGoToCharacter : MonoBehaviour
{
    [SerializeField]
    private GameObject[] CameraControlers;
    [SerializeField]
    private GameObject[] CharactersTarget;
    private GameObject target;

    bool isLockingVehicule = false;
    float t = 0.0f;

    public bool IsFollowingVehicule()
    {
        return isLockingVehicule && target != null;
    }
    void Update()
    {

            if (target != null)
            {
                // The blend factor grows by deltaTime each frame, so the camera closes in faster
                // and sits on the target after about one second.
                transform.position = Vector3.Lerp(transform.position, target.transform.position, t);

                t += Time.deltaTime;

                // Only character targets are dropped once t reaches 1.
                if (isLockingVehicule == false && t >= 1.0f)
                {
                    target = null;
                }
            }
       
    }

    public void DefineTarget(int characterID)
    {
        target = CharactersTarget[characterID];
        isLockingVehicule = false;
        t = 0.0f;
    }

    public void LockCameraOnVehicule( GameObject pVeh )
    {
        target = pVeh;
        isLockingVehicule = true;
        t = 0.0f;
    }

    public void StopFollowVehicule()
    {
        target = null;
    }
}
