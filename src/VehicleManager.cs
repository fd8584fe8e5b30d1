/*
 * Spawns traffic and pickups ahead of the player's bike. One second after Start it places
 * trafficDensity vehicles in steps along z, one or two at a time, each in a randomly chosen lane
 * that differs from the lane used just before, and marks each as moving so it is not picked again.
 * The lane and vehicle choices pass results through the laneValue and randomVehicle fields, so a
 * chooser must run before the placing code that reads them. The two pickup methods drop an object
 * 150 or 400 units ahead of the bike in the left, centre or right lane.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class VehicleManager : MonoBehaviour {
	
	#region Members
	public bool emptyTests = false;
	public List<GameObject>   vehicles = new List<GameObject>();
	public GameObject playerBike;
	public GameObject pickup;
	public GameObject pickup1;
	public int   trafficDensity = 30;
	public float overTakeDistance = 6.0f;
	public float spawnStartPoint = 128.0f;

	private TrackManager  trackMngr = null;
	
	private float laneValue = 0.0f;
	private GameObject randomVehicle = null;
	private int prevRandNum = 0;
	#endregion
	
	#region Methods
	void Start () {
		// Keeps the screen from dimming during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		trackMngr = this.gameObject.GetComponent<TrackManager>();
		if(trackMngr == null)
		{
			Debug.LogError("TRACK MANAGER IS NOT FOUND ON THIS !");
		}
		else
		{
			// Gives the track manager the reference it needs to respawn pickups when it moves a
			// track.
			trackMngr.VehicleMngr = this;
		}
		if(!emptyTests)
		{
			StartCoroutine(PlaceVehiclesFirstTime());
		}
	}
	#endregion
	
	#region PlaceVehicles
	private System.Collections.IEnumerator PlaceVehiclesFirstTime()
	{
		// The delay lets other objects finish starting before the bike position is read for
		// placement.
		yield return new WaitForSeconds(1.0f);
		PlaceNCarsRandomlyOnTrack(trafficDensity);
	}
	
	public void ChooseRandonLane()
	{
		int randNum = 0;
		do
		{
			// The integer Range excludes its maximum, so this gives lane 1 to 3, and the loop
			// re-rolls until it differs from the last lane; prevRandNum starts at 0, so the first
			// roll is always accepted.
			randNum = UnityEngine.Random.Range(1,4);
		}
		while(randNum == prevRandNum);
		switch (randNum)
		{
		// Lanes are x bands: about -5.5 to -3, -1 to 1 and 3 to 5.5, matching the 5.5 limit the
		// bike is held within.
		case 1:
			laneValue = UnityEngine.Random.Range(-5.5f,-3.0f); 
			break;
		case 2:
			laneValue = UnityEngine.Random.Range(-1.0f,1.0f);
			break;
		case 3:
			laneValue = UnityEngine.Random.Range(3.0f,5.5f);
			break;
		default:
			laneValue = 0.0f;
			Debug.LogError("Random number is out of track's number!!");
			break;
		}
		prevRandNum = randNum;
	}
	
	public void ChooseRandomVehicle()
	{
		// Gives an index from 1 to 10, so the list needs at least 11 entries and index 0 is never
		// chosen.
		int randNum = UnityEngine.Random.Range(1,11);
		randomVehicle = vehicles[randNum];
	}
	
	public void PlaceVehicleOnLane()
	{
		// Needs ChooseRandonLane and a vehicle chooser to have run first, since it reads both
		// fields they set.
		Vector3 vehiclePos = trackMngr.NextTrackStartPoint;
		vehiclePos.x = laneValue;
		vehiclePos.z = UnityEngine.Random.Range(trackMngr.NextTrackStartPoint.z, trackMngr.NextTrackEndPoint.z);
		vehiclePos.y = 0.0f;
		randomVehicle.transform.position = vehiclePos;
	}
	
	/// <summary>
	/// Retries until it finds a non-null vehicle that is not already moving. If every one is null
	/// or moving, or the list is empty, it throws and is logged, and randomVehicle stays as it was.
	/// </summary>
	public void ChooseRandomVehicleFromTheList()
	{
		try
		{
			// Without this check the retry loop below would spin forever when no entry is free.
			if (vehicles.TrueForAll(v => v == null || v.GetComponent<Vehicle>().StartMove))
				throw new Exception("no vehicle in the list is free to place!");
			int randNum = -1;
			do
			{
				randNum = UnityEngine.Random.Range(0,vehicles.Count);
			}
			while( vehicles[randNum] == null || vehicles[randNum].GetComponent<Vehicle>().StartMove);
			randomVehicle = vehicles[randNum];
		}
		catch (Exception e)
		{
			Debug.LogError(e.Message);
		}
	}
	
	public void PlaceNCarsRandomlyOnTrack(int carCount)
	{
		try
		{
			// A count above the list size is refused before anything moves.
			if (carCount > vehicles.Count )
			{
				Debug.LogError("requested bike count is more than list count!");
				return;
			}
			Vector3 vehiclePos = playerBike.transform.position;
			// Example: a bike at z 125 starts the cursor at 225; a step of 60 takes it to 285, and
			// the first vehicle lands at 335.
			vehiclePos.z += 100;
			for (int i = 0; i < carCount; i++)
			{
				vehiclePos.z += UnityEngine.Random.Range(50,70);
				// The bound is drawn again on each check and is 0 or 1, so the first vehicle is
				// always placed and a second only when the re-check draws 1, giving one or two
				// vehicles per step, each 50 further along.
				for (int k = 0; k <= UnityEngine.Random.Range(0,2); k++)
				{
					ChooseRandonLane();
					ChooseRandomVehicleFromTheList();
					vehiclePos.x = laneValue;
					vehiclePos.z += 50;
					vehiclePos.y = 0.0f;
					randomVehicle.transform.position = vehiclePos;
					// Marking the vehicle as moving removes it from later picks by
					// ChooseRandomVehicleFromTheList.
					randomVehicle.GetComponent<Vehicle>().StartMove = true;
					randomVehicle.GetComponent<Vehicle>().ZombieWalkAnim();
				}

				// The name goes to the last vehicle placed in the second-to-last step, and with a
				// count of 1 no vehicle is renamed.
				if (i == carCount - 2)
				{
					randomVehicle.name = "_LastVehicle";
				}
			}
		}
		catch (Exception e)
		{
			Debug.Log( e.Message + " @ error happen while placing N Cars on the track!");
		}
	}
	
	public void PlacePickupRandomlyOnTrack()
	{
		try
		{
			if (pickup!=null)
			{
				// Picks one of three lanes at x -5, 0 or 5, all at height 1.2 and 150 units ahead
				// of the bike.
				int randNum = UnityEngine.Random.Range(1,4);
				Vector3 pos = Vector3.zero;
				switch (randNum)
				{
				case 1:
					pos = playerBike.transform.position;
					pos.x = -5.0f;
					pos.z += 150;
					pos.y = 1.2f;
					pickup.transform.position = pos;
					pickup.SetActive(true);
					break;
				case 2:
					pos = playerBike.transform.position;
					pos.x = 0;
					pos.z += 150;
					pos.y = 1.2f;
					pickup.transform.position = pos;
					pickup.SetActive(true);
					break;
				case 3:
					pos = playerBike.transform.position;
					pos.x = 5.0f;
					pos.z += 150;
					pos.y = 1.2f;
					pickup.transform.position = pos;
					pickup.SetActive(true);
					break;
				default:
					pos = playerBike.transform.position;
					pos.x = 0;
					pos.z += 150;
					pos.y = 1.2f;
					pickup.transform.position = pos;
					pickup.SetActive(true);
					break;
				}
			}
		}
		catch(Exception e)
		{
			Debug.Log( e.Message + " @ error happen while placing the pickup!");
		}
	}
	
	public void PlacePickup1RandomlyOnTrack()
	{
		try
		{
			if (pickup1!=null)
			{
				// Same lane pattern as the first pickup, but 400 units ahead so the two pickups
				// are spread along the track.
				int randNum = UnityEngine.Random.Range(1,4);
				Vector3 pos = Vector3.zero;
				switch (randNum)
				{
				case 1:
					pos = playerBike.transform.position;
					pos.x = -5.0f;
					pos.z += 400;
					pos.y = 1.2f;
					pickup1.transform.position = pos;
					pickup1.SetActive(true);
					break;
				case 2:
					pos = playerBike.transform.position;
					pos.x = 0;
					pos.z += 400;
					pos.y = 1.2f;
					pickup1.transform.position = pos;
					pickup1.SetActive(true);
					break;
				case 3:
					pos = playerBike.transform.position;
					pos.x = 5.0f;
					pos.z += 400;
					pos.y = 1.2f;
					pickup1.transform.position = pos;
					pickup1.SetActive(true);
					break;
				default:
					pos = playerBike.transform.position;
					pos.x = 0;
					pos.z += 400;
					pos.y = 1.2f;
					pickup1.transform.position = pos;
					pickup1.SetActive(true);
					break;
				}
			}
		}
		catch(Exception e)
		{
			Debug.Log( e.Message + " @ error happen while placing the pickup!");
		}
	}
	#endregion
}
