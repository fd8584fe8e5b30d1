/*
 * Places the camera each LateUpdate, after the target has moved for the frame. While the bike is
 * jumping only the rotation changes. Otherwise the camera sits height above and distance behind
 * the target, follows and rolls with the target's x, and rises by up to one extra unit while the
 * bike surfs.
 */
using UnityEngine;

public class BikeCamera : MonoBehaviour {
	public Transform target;
	
	public BikeFSM bike;

    public GameObject sky;
	public float distance = -74.0f;
	public float height = 61.0f;

	float camHeightOnSurf = 0.0f;
	float camHeightOnSurfAcceleration = 0.02f;
	
	// Update is called once per frame
	[ContextMenu("Execute")]
	void LateUpdate () {
		
		if (target)
		{
			Vector3 targetPos = this.transform.position;
			Vector3 rotPos = this.transform.rotation.eulerAngles;
			if( bike.State == BikeFSM.BikeState.Jump)
			{
				rotPos.x = target.position.x;
				this.transform.rotation = Quaternion.Euler(rotPos);
			}
			else
			{
				if(bike.Surfing)
				{
					// This closes 2% of the remaining gap to one unit each frame, so the extra
					// height eases in rather than jumping.
					camHeightOnSurf = Mathf.Lerp(camHeightOnSurf, 1.0f, camHeightOnSurfAcceleration);
					targetPos.y = target.position.y + height + camHeightOnSurf;
				}
				else
				{
					if(camHeightOnSurf > 0.0f)
					{
						// Off the board, the extra height falls by a fixed 0.02 per frame, a
						// linear return instead of the eased rise.
						camHeightOnSurf -= camHeightOnSurfAcceleration;
					}
					targetPos.y = target.position.y + height + camHeightOnSurf;
				}
				targetPos.z = target.position.z + distance;
				// Example: target x 6 gives camera x 5 and, two lines down, a roll of 4 degrees,
				// so the camera lags and tilts toward the lane the bike is in.
				targetPos.x = target.position.x/1.2f;
				this.transform.position = targetPos;
				rotPos.z = target.position.x/1.5f;
				this.transform.rotation = Quaternion.Euler(rotPos);
			}
		}
	}
}
