using UnityEngine;
using System;

public class EnvironmentManager : MonoBehaviour {
	
	#region Members
	public NextTerrainSensor[] terrainSensors;
	public float terrainHeight = 2900.0f;
	
	private Vector3 nextPoint = Vector3.zero;
	#endregion
	
    #region Methods
	/// <summary>
	/// Moves a random sensor's parent one terrainHeight ahead of the given sensor's parent along z.
	/// Needs at least two distinct sensors, or the loop never ends.
	/// </summary>
	public void SwapRandomTerrain(NextTerrainSensor terrainSen)
	{
		//make sure the selected terrainSensors is not the previous sensors that collided with player.
		NextTerrainSensor terSensors;
		try
		{
			// Rerolls until the pick differs from the sensor just hit, so a piece never leapfrogs
			// itself.
			do
			{
				terSensors = terrainSensors[UnityEngine.Random.Range(0,terrainSensors.Length)];
			}
			while(terSensors == terrainSen);
			//this is to make sure the movement is on z only
			nextPoint = terrainSen.transform.parent.position;
			// Only z advances; x and y copy the current piece, e.g. z 0 becomes 2900.
			nextPoint.z += terrainHeight;
			terSensors.transform.parent.position = nextPoint;
		}
		catch (Exception e)
		{
			Debug.Log(e.Message + " @ error happen while swapping the terrain!");
		}
	}
    #endregion
}
