using UnityEngine;

public class rotaion : MonoBehaviour
{

	// Use this for initialization
	public Vector3 speed;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The rotation is degrees per frame, so the spin rate follows the frame rate.
		transform.Rotate(speed);
	}
}
