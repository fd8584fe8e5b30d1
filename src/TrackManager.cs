/*
 * Leapfrogs two track pieces: when one is reached, the other is moved to the given start point at
 * ground level and the pickups are respawned ahead of the bike. NextTrack records which piece was
 * placed last. VehicleManager registers itself here in its Start, so the positioning methods need
 * that to have run first. ResetWorld puts both tracks, the bike and the camera back at fixed start
 * positions.
 */
using UnityEngine;

public class TrackManager : MonoBehaviour {
	
	#region Members
	public GameObject track_A;
	public GameObject track_B;
	public Transform bike;
	public Transform bikeCam;

	private readonly Vector3 BIKE_START_POS = new Vector3(0,3,125);
	/// <summary>
	/// The camera start height matches the camera's default height of 61 above the target.
	/// </summary>
	private readonly Vector3 CAM_START_POS = new Vector3(0.0f,61.0f,50.0f);
	private readonly Vector3 TRACK_A_START_POS = new Vector3(0,0,0);
	/// <summary>
	/// Track B starts 1536 units ahead of track A along z.
	/// </summary>
	private readonly Vector3 TRACK_B_START_POS = new Vector3(0,0,1536);
	
	public enum TrackName
	{
		None,	Track_A,	Track_B
	}
	private TrackName m_NextTrack = TrackName.None;

	private Vector3 m_NextTrackStartPoint = Vector3.zero;
	private Vector3 m_NextTrackEndPoint = Vector3.zero;

	private VehicleManager   vehicleMngr;
	#endregion

	#region Properties
	public TrackName NextTrack
	{
		get { return m_NextTrack; }
		set{ m_NextTrack = value; }
	}
	public Vector3 NextTrackStartPoint
	{
		get{ return m_NextTrackStartPoint; }
		set{ m_NextTrackStartPoint = value; }
	}
	public Vector3 NextTrackEndPoint
	{
		get{ return m_NextTrackEndPoint; }
		set{ m_NextTrackEndPoint = value; }
	}
	public VehicleManager VehicleMngr
	{
		get { return vehicleMngr; }
		set { vehicleMngr = value; }
	}
	#endregion
	
	#region Methods
	// Use this for initialization
	void Start () {
		NextTrack = TrackName.Track_A;
	}
	
	/// <summary>
	/// The y value is forced to 0 so only the x and z of the caller's point move the track.
	/// </summary>
	public void Position_B_Before_A(Vector3 startPoint)
	{
		if (track_B != null)
		 {
			startPoint.y = 0.0f;
			track_B.transform.position = startPoint;
			NextTrack = TrackName.Track_B;
			// Both pickups are placed relative to the bike's current position, not the moved
			// track.
			vehicleMngr.PlacePickupRandomlyOnTrack();
			vehicleMngr.PlacePickup1RandomlyOnTrack();
		}
	}
	public void Position_A_Before_B(Vector3 startPoint)
	{
		if (track_A != null)
		{
			startPoint.y = 0.0f;
			track_A.transform.position = startPoint;
			NextTrack = TrackName.Track_A;
			vehicleMngr.PlacePickupRandomlyOnTrack();
			vehicleMngr.PlacePickup1RandomlyOnTrack();
		}
	}

	[ContextMenu("ResetWorld")]
	 public void ResetWorld()
	 {
		// Nothing is moved unless all four references are set, so a partial reset cannot happen.
		if (track_A != null && track_B != null && bike != null && bikeCam != null)
		{
			track_A.transform.position = TRACK_A_START_POS;
			track_B.transform.position = TRACK_B_START_POS;
			bike.transform.position = BIKE_START_POS;
			bikeCam.transform.position = CAM_START_POS;
			NextTrack = TrackName.Track_A;
			Debug.Log("World Reset");
		}
	 }
	#endregion
}
