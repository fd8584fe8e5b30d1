/*
 * Recycles each Zombie-tagged vehicle that enters this trigger; if it is the one named
 * _LastVehicle, it first places a new set of cars and renames it so this happens only once.
 */
using UnityEngine;

public class EndTrigger : MonoBehaviour {

	public VehicleManager vehicleManager;


	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Zombie")
		{
			
			if(other.gameObject.name == "_LastVehicle" && vehicleManager)
			{
				Debug.Log("Placing");
				other.gameObject.name =" ";
				vehicleManager.PlaceNCarsRandomlyOnTrack(vehicleManager.trafficDensity);
			}

			other.gameObject.GetComponent<Vehicle>().ResetVehicle ();

		}
	}
}
