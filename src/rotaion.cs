using UnityEngine;

public class rotaion : MonoBehaviour
{

	// Use this for initialization
	public Vector3 speed;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The rotation is degrees per second, so the spin rate is the same at any frame rate.
		transform.Rotate(speed * Time.deltaTime);
	}
}
