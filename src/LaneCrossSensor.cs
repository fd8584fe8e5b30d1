/*
 * Holds a player reference and a sensed flag; it defines no behaviour.
 */
using UnityEngine;

public class LaneCrossSensor : MonoBehaviour 
{
	public BikeFSM player;
	bool sensed = false;
}
