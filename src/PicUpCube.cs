/*
 * When the Player enters, gives it a random ability through its BikeFSM and hides this pickup.
 */
using UnityEngine;

public class PicupCube : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player")
		{
			other.gameObject.GetComponent<BikeFSM>().PickRandomAbility();
			gameObject.SetActive(false);
		}
	}
}
