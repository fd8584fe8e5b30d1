/*
 * Moves a thrown bomb forward and sends it back to where it started. GameGUIFSM positions the
 * object and calls ThrowBanana, which sets it flying and starts a three-second return timer. A hit
 * on an ObstacleLayer object plays a delayed sound, counts a kill when fsm is set, triggers the
 * vehicle's bomb reaction and returns the bomb at once. Hitting the vehicle named _LastVehicle
 * also queues a fresh set of cars one second later.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class BananaPeel : MonoBehaviour
{
    public VehicleManager vehicleManager;
    public GameGUIFSM fsm;
    /// <summary>
    /// Captured once in Start; every reset moves the bomb back to this point.
    /// </summary>
    private Vector3 startPosition = Vector3.zero;
    private bool throwbanana = false;
    private bool threw = false;
    private bool target = false;
    private int throws = 0;
    public AudioClip crackersound;
    public float crackerplaytime;
	// Use this for initialization
	void Start () 
    {
        startPosition = this.transform.position;
	}

    void FixedUpdate()
    {
        // Both flags must be set: a collision clears throwbanana to stop the motion, while threw
        // stays true until the timer runs out.
        if (throwbanana && threw)
        {
            // Translate works in local space, so the bomb moves along its own forward axis at 200
            // units per second; inside FixedUpdate, Time.deltaTime returns the fixed step.
            transform.Translate(Vector3.forward * 200 * Time.deltaTime);
        }
    }

    public void ThrowBanana()
    {
        throwbanana = true;
        threw = true;
        StartCoroutine(CallReset());
    }

    IEnumerator CallReset()
    {
        // Even a bomb that hit something is sent back to start once the 3 seconds are up, unless
        // it was thrown again since.
        int thisThrow = ++throws;
        yield return new WaitForSeconds(3);
        if (thisThrow != throws)
            yield break;
        threw = false;
        ResetBanana();
    }

    IEnumerator CallPlaceVehicles()
    {
        // The one-second wait gives the hit vehicle time to react before the new cars are placed.
        yield return new WaitForSeconds(1);
        vehicleManager.PlaceNCarsRandomlyOnTrack(vehicleManager.trafficDensity);
    }

    void ResetBanana()
    {
        target = false;
        this.transform.position = startPosition;
    }

	void OnCollisionEnter(Collision col)
	{
		// Anything outside ObstacleLayer is ignored, and the bomb keeps flying until its timer
		// runs out.
		if (col.gameObject.layer == LayerMask.NameToLayer("ObstacleLayer"))
        {
            StartCoroutine(Playcracekersound());
             if(fsm)
             {
                 fsm.AddZombiesKilled();
             }
             Vector3 temp = this.transform.position;
             temp.y = 1.5f;
            this.transform.position = temp;
             if(col.gameObject.name == "_LastVehicle")
             {
                 StartCoroutine(CallPlaceVehicles());
                 
                 // Renaming to a blank stops a later hit, or EndTrigger, from queueing the same
                 // set of cars again.
                 col.gameObject.name = " ";
             }
				 col.gameObject.GetComponent<Vehicle>().UpGoesByBomb = true;
                 col.gameObject.GetComponent<Vehicle>().ZombieIdleAnim();
                col.gameObject.GetComponent<Vehicle>().ResetVehicleBombEffect();

		    throwbanana = false;
		    ResetBanana();
        }
	}
    IEnumerator Playcracekersound()
    {
        // The sound comes 1.2 seconds after the hit.
        yield return new WaitForSeconds(1.2f);
        audio.PlayOneShot(crackersound);
    }
}
