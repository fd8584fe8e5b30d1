/*
 * An invisible trigger on one of two alternating track segments. When the Player enters it, it
 * tells the track manager where the next segment starts and ends and moves the other segment up
 * ahead.
 */
using UnityEngine;

public class NextTrackSensor : MonoBehaviour 
{
	public TrackManager manager;
	
	public Transform endPoint;

	public TrackState track;
	void Start ()
	{
		// Only the renderer is turned off; the collider still fires triggers.
		renderer.enabled = false;
	}
	
	void OnTriggerEnter(Collider other) 
	{
		if (other.gameObject.tag == "Player" && manager)
		{
			switch(track)
			{
			case TrackState.None:
				break;
			case TrackState.On_Track_A:
				Vector3 endA = endPoint.position;
				manager.NextTrackStartPoint = endA;
				// Each segment is 256 units long on z; for example, an end point at z = 512 puts
				// the next end at z = 768.
				manager.NextTrackEndPoint = new Vector3(endA.x, endA.y, endA.z + 256);
				// On track A, B is placed next, and on B, A is placed next, so the two keep
				// leapfrogging.
				manager.Position_B_Before_A(endA);
				break;
			case TrackState.On_Track_B:
				Vector3 endB = endPoint.position;
				manager.NextTrackStartPoint = endB;
				manager.NextTrackEndPoint = new Vector3(endB.x, endB.y, endB.z + 256);
				manager.Position_A_Before_B(endB);
				break;
			}
		}
	}

	public enum TrackState
	{
		None,
		On_Track_A,
		On_Track_B
	}
}
