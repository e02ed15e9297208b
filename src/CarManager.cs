/*
 * Adds a status to VehiculeManager. A car breaks down after a number of stops, refuses to start
 * while broken, and opens the Car_Breackdown mini-game when its status changes while it is
 * stopped. ChallengeComplet resets the status to Normal and hides its marker. It runs when called
 * from outside, or for a stopped dirty car with no character inside.
 */
using UnityEngine;
using System.Collections;

public class CarManager : VehiculeManager
{
    public enum VehiculeStatus { Normal, Dirty, OutOfOrder };
    protected VehiculeStatus status;

    public GameObject dirtyObj;
    public GameObject breakObj;

    public float timeBeforeDirty = 120.0f;
    public int numberOfStartBefore = 5;
    protected int nb = 0;


    protected float dirtyCmp = 0.0f;

    protected override void Start()
    {
        base.Start();
        // The int overload of Random.Range excludes the max. With 5, nb starts at 0 to 3, so the
        // first breakdown comes after 2 to 5 stops. The base stop call here skips the counter.
        nb = Random.Range(0, numberOfStartBefore - 1);
        base.OnVehiculeStop();
    }


    protected override void OnVehiculeStart()
    {
        if (status == VehiculeStatus.OutOfOrder)
        {
            return;
        }
        base.OnVehiculeStart();

    }

    protected override void OnVehiculeStop()
    {
        base.OnVehiculeStop();

        nb++;


        // A breakdown only happens from Normal; SetBreak ignores any other status.
        if (nb >= numberOfStartBefore)
        {

            SetBreak();
        }
    }

    /// <summary>
    /// Set while a mini-game launch is pending, so repeated status changes before it runs don't
    /// start it twice.
    /// </summary>
    bool miniGameLocker;

    protected override void ChangeVehiculeStatus()
    {

        if (isOn == false && status == VehiculeStatus.Dirty && pCharInt.IsContainingChar == false)
        {
            if ( miniGameLocker == false )
                ChallengeComplet();
        }
        else if (isOn == false && status == VehiculeStatus.OutOfOrder)
        {
            if ( miniGameLocker == false )
            StartCoroutine( DelayMiniGame("Car_Breackdown") );
        }
        else
        {
            base.ChangeVehiculeStatus();
        }
    }

    IEnumerator DelayMiniGame(string name )
    {
        miniGameLocker = true;
        // The launch waits until the end of the frame, and pDatas carries only this vehicle's ID.
        yield return new WaitForEndOfFrame();
            MiniGameData.Instance.pDatas.Clear();
            MiniGameData.Instance.pDatas.Add(vehiculeID);
            MiniGameData.Instance.StartChallenge(name, gameObject);
        miniGameLocker = false;
    }

    private void SetBreak()
    {
        if (status == VehiculeStatus.Normal)
        {
            breakObj.SetActive(true);
            status = VehiculeStatus.OutOfOrder;

        }
    }

    public void ChallengeComplet()
    {
        if (status == VehiculeStatus.Dirty)
        {
            dirtyCmp = 0.0f;
            dirtyObj.SetActive(false);
        }
        else if (status == VehiculeStatus.OutOfOrder)
        {
            // A repair restarts the stop counter from zero.
            nb = 0;
            breakObj.SetActive(false);
        }

        status = VehiculeStatus.Normal;
        MiniGameData.Instance.pDatas.Clear();

    }

    public void ChallengeAborted()
    {
        MiniGameData.Instance.pDatas.Clear();
    }

}
