using UnityEngine;

/// <summary>
/// Empty behaviour; Start and Update do nothing.
/// </summary>
public class Projectile : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
