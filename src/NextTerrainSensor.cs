/*
 * When a Player-tagged object enters this trigger, asks the environment manager to swap in a
 * random terrain, passing this sensor along.
 */
using UnityEngine;

public class NextTerrainSensor : MonoBehaviour 
{
	public EnvironmentManager envMngr;
	public EnvironmentTerrain terrain;
	public bool isPlaced;
	
	void OnTriggerEnter(Collider other) 
	{
		if (other.gameObject.tag == "Player" && envMngr)
		{
			envMngr.SwapRandomTerrain(this);
		}
	}
}
